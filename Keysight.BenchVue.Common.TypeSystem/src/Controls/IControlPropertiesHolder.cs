using Keysight.BenchVue.Common.TypeSystem.DAQ.Controls;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
	/// <summary>
	/// Interface control properties holder should implement
	/// </summary>
    internal interface IControlPropertiesHolder
    {
        /// <summary>
        /// Holds the properties object for the control identified by ControlType and UniqueKey.
        /// </summary>
        BaseCtrlProperties ControlProperties { get; set; }

        enumGadgetType ControlType { get; set; }

        int UniqueKey { get; set; }
    }
}
