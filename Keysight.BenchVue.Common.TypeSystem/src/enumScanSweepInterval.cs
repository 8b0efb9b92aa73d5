namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
	public enum enumScanSweepInterval
	{
		/// <summary>
		/// Custom interval needs a user-supplied period; the trigger kinds pace sweeps externally
		/// or by hand.
		/// </summary>
		eMinInterval,// Minimum Interval
		eCustomInterval,// Custom Interval
		eExternalTrigger,//External Trigger
		eManualTrigger,//Manual
	}
}
