/*
 * Delegate signature for a close notification that carries the sender and the view type.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public delegate void CallbackOnClose(object sender, enumViewType eViewType);
}
