/*
 * Exposes only a settable gadget type and integer key.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
	internal interface IButton2AddControl
	{
        enumGadgetType ControlType { get; set; }
        int UniqueKey { get; set; }
	}
}
