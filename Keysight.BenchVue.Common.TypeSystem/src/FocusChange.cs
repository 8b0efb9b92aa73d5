/*
 * Signature for focus notifications that passes the sender, the view type, and whether focus was
 * gained (true) or lost.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public delegate void FocusChange(object sender, enumViewType eViewType, bool bGotFocus);
}
