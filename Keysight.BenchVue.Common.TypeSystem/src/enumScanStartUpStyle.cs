namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
	public enum enumScanStartUpStyle
	{
		/// <summary>
		/// The digitizer has its own immediate start distinct from eImmediately.
		/// </summary>
		eImmediately,//Immidiately
		eExt_Trigger,//External Trigger
		eAlarm,//Alarm
		eTimer,//Timer
        eImmediatelyDigitizer //Immediately for digitizer
	}
}
