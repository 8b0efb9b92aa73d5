/*
 * Signature for value-change notifications that passes the sender and the kind of value that
 * changed.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public delegate void ValueChanged(object sender, enumValueType eValueType);
}
