/*
 * Tells GadgetAddedOrRemoved listeners which way a gadget count changed.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    public enum enumGadgetAddedOrRemoved
    {
        eGadgetAdded,
        eGadgetRemoved,
    }
}
