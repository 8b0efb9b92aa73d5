namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
	/// <summary>
	/// the order in this enum type must be same as these in ResourceHelper.arrTabASCIIItems 
	/// </summary>
	public enum enumViewType
	{
		/// <summary>
		/// Reordering or inserting here breaks the mapping to ResourceHelper.arrTabASCIIItems by
		/// index.
		/// </summary>
		None,
		StripChart,
		HistogramView,
		ReadingView,
		AlarmView,
		TableView,
        TextView,
        BarMeterView,
        SwitchView
	}
}
