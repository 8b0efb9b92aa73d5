namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
	/// <summary>
	/// Scale and offset selectors use separate enums with the same members, so values are not
	/// interchangeable by type.
	/// </summary>
	public enum ScaleSelectorDirection
	{
		/// <summary>
		/// Range Selector has a horizontal layout.
		/// </summary>
		Horizontal,

		/// <summary>
		/// Range Selector has a vertical layout.
		/// </summary>
		Vertical
	}

	public enum OffsetSelectorDirection
	{
		/// <summary>
		/// Range Selector has a horizontal layout.
		/// </summary>
		Horizontal,

		/// <summary>
		/// Range Selector has a vertical layout.
		/// </summary>
		Vertical
	}
}
