namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
	/// <summary>
	/// Interface control properties user should implement
	/// </summary>
    internal interface IControlProperties: ILoader
    {
        string TopBanner { get; set; }
        enumGadgetType ControlType { get; set; }
        /// <summary>
        /// Key pairing these properties with the control of the same key.
        /// </summary>
        int UniqueKey { get; set; }
        void DisposeMe();
    }
}
