using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
	/// <summary>
	/// Description is the text appended as a suffix in the channel list command; eSCAL marks no
	/// scale.
	/// </summary>
	public enum enumScaleType //suffix when issue channel list command
	{
		//this scale is applied to AC voltage only
		[Description("DB")]
		eDB,
		//this scale is applied to AC voltage only
		[Description("DBM")]
		eDBM,
		//this scale is applied to AC voltage only
		[Description("PCT")]
		ePCT,
		//this is index is to identify no scale
		[Description("SCAL")]
        eSCAL,
	}
}
