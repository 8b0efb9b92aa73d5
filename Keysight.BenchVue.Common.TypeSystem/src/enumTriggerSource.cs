using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
	public enum enumTriggerSource
	{
		/// <summary>
		/// Description holds the SCPI token sent to the instrument; GUITextAttribute holds the
		/// display text.
		/// </summary>
		[Description("BUS")]
		[GUITextAttribute("Bus")]
		BUS, //software trigger via :TRIG
		[Description("IMM")]
		[GUITextAttribute("STR_Imm")]
		IMMediate,//this can only be used for standalone digitizer. When it's used in scan mode, the channel list will contain max 2 items
		[Description("EXT")]
		[GUITextAttribute("External")]
		EXTernal,//pin#4 on rear panel DIO connector
		[Description("ALAR1")]
		[GUITextAttribute("Alarm1")]
		ALARm1,//for hw alarm
		[Description("ALAR2")]
		[GUITextAttribute("Alarm2")]
		ALARm2,//for hw alarm
		[Description("ALAR3")]
		[GUITextAttribute("Alarm3")]
		ALARm3,//for hw alarm
		[Description("ALAR4")]
		[GUITextAttribute("Alarm4")]
		ALARm4,//for hw alarm
		[Description("TIM")]
		[GUITextAttribute("Timer")]
		TIMer,// this can only be used for standalone digitizer
		[Description("INT")]
		[GUITextAttribute("Internal")]
		INTernal,// internal 2.34M tick rate clock
        /// <summary>
        /// Not an instrument source, so its Description must not be sent as a trigger token.
        /// </summary>
        [Description("Channel")]
        [GUITextAttribute("SlaveChannel")]
        SlaveChan//we added a virtual trigger source named Channel for Slave channel
	}
}
