/*
 * Defines measurement and channel-setting enumerations whose members carry a Description shaped
 * like a SCPI mnemonic, such as VOLT:AC or STR:FULL:POIS, and mostly a GUITextAttribute label.
 * Descriptions repeat within an enum, so mapping a Description back to a member cannot always pick
 * one, and the enum value itself has to be kept. Members without explicit values count up from the
 * previous one, so inserting a member renumbers all that follow.
 */
using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{

	/// <summary>
	/// eDCVolts = 0 is also default(enumMeasurementType), while eNONE, the last member, works out
	/// to 34, so an unset field reads as DC volts rather than as eNONE.
	/// </summary>
	public  enum enumMeasurementType
	{

		[Description("VOLT")]
		[GUITextAttribute("STR_DC_Voltage")]
		eDCVolts = 0,
		[Description("VOLT:AC")]
        [GUITextAttribute("STR_AC_Voltage")]
		eACVolts,
        [Description("CURR")]
        [GUITextAttribute("STR_DC_Current")]
		eDCCurrent,
		[Description("CURR:AC")]
        [GUITextAttribute("STR_AC_Current")]
		eACCurrent,
		[Description("RES")]
        [GUITextAttribute("STR_Two_Wire_Ohms")]
		eOhms2W,
		[Description("FRES")]
        [GUITextAttribute("STR_Four_Wire_Ohms")]
		eOhms4W,
		[Description("FREQ")]
        [GUITextAttribute("STR_Frequency")]
		eFrequency,
		[Description("PER")]
        [GUITextAttribute("STR_Period")]
		ePeriod,
		[Description("TEMP")]
        [GUITextAttribute("STR_Temp")]
		eTemp,
		/// <summary>
		/// eTemp, eTempTherm and eTemp4WTherm share both Description TEMP and label STR_Temp, so
		/// neither attribute tells them apart; eTemp2WRTD and eTemp4WRTD differ only in their
		/// labels.
		/// </summary>
		[Description("TEMP")]
        [GUITextAttribute("STR_Temp")]
        eTempTherm,
		[Description("TEMP")]
        [GUITextAttribute("STR_Temp_2W_RTD")]
        eTemp2WRTD,
        [Description("TEMP")]
        [GUITextAttribute("STR_Temp_4W_RTD")]
        eTemp4WRTD,      
		[Description("TOT")]
        [GUITextAttribute("STR_Totalize")]
		eTotalize,
		[Description("TOT")]
        [GUITextAttribute("STR_TotalizeReset")]
        eTotalizeReset,
		[Description("DIG")]
        [GUITextAttribute("STR_Digital8BitWrite")]
		eWrite8Bit,   
		[Description("DAC:OUTP")]
        [GUITextAttribute("STR_DAC_Write_Volt")]
		eDACWriteVolt,      
		/// <summary>
		/// DIG is shared with eWrite8Bit, so only the label key separates reading from writing.
		/// </summary>
		[Description("DIG")]
        [GUITextAttribute("STR_Digital8BitRead")]
		eRead8Bit,
        [Description("Computed")]
        [GUITextAttribute("STR_Computed")]
		eComputed,
        [Description("Switch")]
        [GUITextAttribute("STR_Switch")]
		eSwitch,
        [Description("CAP")]
        [GUITextAttribute("STR_Capacitance")]
		eCapacitance,
        [Description("TEMP")]
        [GUITextAttribute("STR_Temp")]
		eTemp4WTherm,   

        [Description("STR:DIR")]
        [GUITextAttribute("STR_DirectStrain")]
		eDirectStrain,
        [Description("STR:FDIR")]
        [GUITextAttribute("STR_FDirectStrain")]
        eFDirectStrain,
        [Description("STR:QUAR")]
        [GUITextAttribute("STR_QBendingStrain")]
        eQBendingStrain,
		[Description("STR:HALF:BEND")]
        [GUITextAttribute("STR_HBendingStrain")]
        eHBendingStrain,
		[Description("STR:HALF:POIS")]
        [GUITextAttribute("STR_HPoisson")]
        eHPoissonStrain,
		[Description("STR:FULL:BEND")]
        [GUITextAttribute("STR_FBendingStrain")]
        eFBendingStrain,
		[Description("STR:FULL:POIS")]
        [GUITextAttribute("STR_FPoissonStrain")]
        eFPoissonStrain,
		[Description("STR:FULL:BEND:POIS")]
        [GUITextAttribute("STR_FBenPoissonStrain")]
		eFBenPoissonStrain,          

        /// <summary>
        /// DAC:OUTP is also eDACWriteVolt's Description and DAC:SENS is shared by both read
        /// members, so voltage versus current is carried only by the member and its label.
        /// </summary>
        [Description("DAC:OUTP")]
        [GUITextAttribute("STR_DAC_Write_Curr")]
        eDACWriteCurr,      
        [Description("DAC:SENS")]
        [GUITextAttribute("STR_DAC_Read_Curr")]
        eDACReadCurr,      

        [Description("DAC:SENS")]
        [GUITextAttribute("STR_DAC_Read_Volt")]
        eDACReadVolt,  

        [Description("BuiltInComputedChannels")]
        [GUITextAttribute("STR_BuiltInComputed")]
        eBuiltInComputed, 

        [Description("DIOD")]
        [GUITextAttribute("STR_DIODE")]
        eDiode, 

        /// <summary>
        /// Because eNONE sits last rather than at zero, it has to be assigned explicitly to mean no
        /// measurement.
        /// </summary>
        [Description("NONE")]
        [GUITextAttribute("STR_NONE")]
        eNONE
        }


    /// <summary>
    /// Fixed and External are pinned to 0 and 1, but the same FIX and EXT Descriptions reappear in
    /// enumRJTType with values 1 and 2, so the two enums cannot be converted by number.
    /// </summary>
    public enum enumStrainExcitationType
    {
        [Description("FIX")]
        [GUITextAttribute("Fixed")]
        Fixed = 0,
        [Description("EXT")]
        [GUITextAttribute("External")]
        External = 1,
    }

	/// <summary>
	/// Values are pinned to 0, 1 and 2, so each member keeps its number even if reordered.
	/// </summary>
	public enum enumTempThermSubType
	{
		[Description("+2252")]
        [GUITextAttribute("STR_Temp_2_Therm")]
		eType2K   = 0,
		[Description("+5000")]
        [GUITextAttribute("STR_Temp_5_Therm")]
		eType5K   = 1,

        [Description("+10000")]
        [GUITextAttribute("STR_Temp_10_Therm")]
		eType10K   = 2
	}

    public enum enumRTDType   //3.85 or DIN 3.91
    {
        [Description("+85")]
        [GUITextAttribute("0.00385 (DIN)")]
        e85 = 0,
        [Description("+91")]
        [GUITextAttribute("0.00391")]
        e91 = 1
    }

    public enum enumRJTType   
    {
        [Description("INT")]
        [GUITextAttribute("Internal")]
        Internal = 0,
        [Description("FIX")]
        [GUITextAttribute("Fixed")]
        Fixed = 1,
        [Description("EXT")]
        [GUITextAttribute("External")]
        External = 2
    }

	/// <summary>
	/// This enum and enumTotalizeType carry Descriptions but no GUITextAttribute.
	/// </summary>
	public enum enumTemProbeType
	{
		[Description("TC")]
		eTC,
		[Description("RTD")]
		eRTD,
		[Description("FRTD")]
		eFRTD,
		[Description("THER")]
		eTHER,
		[Description("FTH")]
		eFTHER,
		[Description("DEF")]
		eDEF
	}
 
	/// <summary>
	/// Numbering is implicit, from eTypeB = 0 to eTypeT = 7, and each Description is a single
	/// letter.
	/// </summary>
	public enum enumTemparatureSubType
	{
		[Description("B")]
        [GUITextAttribute("STR_Temp_B")]
		eTypeB,
		[Description("E")]
        [GUITextAttribute("STR_Temp_E")]
		eTypeE,
		[Description("J")]
        [GUITextAttribute("STR_Temp_J")]
		eTypeJ,
		[Description("K")]
        [GUITextAttribute("STR_Temp_K")]
		eTypeK,
		[Description("N")]
        [GUITextAttribute("STR_Temp_N")]
		eTypeN,
		[Description("R")]
        [GUITextAttribute("STR_Temp_R")]
		eTypeR,
		[Description("S")]
        [GUITextAttribute("STR_Temp_S")]
		eTypeS,
		[Description("T")]
        [GUITextAttribute("STR_Temp_T")]
		eTypeT
	}

	public enum enumTotalizeType
	{
		[Description("READ")]
		eRead,
		[Description("RRES")]
		eReset
	}

	public enum enumTotalieSlopeType
	{
		[Description("POS")]
        [GUITextAttribute("Rise")]
		eRise,
		[Description("NEG")]
        [GUITextAttribute("Fall")]
		eFall
	}

	/// <summary>
	/// Each sized member's value n matches its name as 256 &lt;&lt; n; for example _2048 = 3, and
	/// 256 &lt;&lt; 3 = 2048. Auto = 0 is the only member without a size and is the default.
	/// </summary>
	public enum enumZeroPaddingSize
	{
		Auto = 0,
		_512 = 1,
		_1024 = 2,
		_2048 = 3,
		_4096 = 4,
		_8192 = 5,
		_16384 = 6,
		_32768 = 7,
		_65536 = 8,
		_131072 = 9,
		_262144 = 10,
		_524288 = 11,
		_1048576 = 12,
	}
}
