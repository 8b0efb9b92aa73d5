namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
	public enum enumScanStopStyle
	{
		/// <summary>
		/// eTimer is pinned to 3, so value 2 is unused; eBy_Alarm is 4 and eInst_Abort 5.
		/// </summary>
		eInvoking,// On Invoking
		eAfer_N_Scan,//After N Scan
		eTimer = 3,// Timer
		eBy_Alarm,//By Alarm
        eInst_Abort
	}
}
