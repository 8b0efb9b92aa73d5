/*
 * Signature for application status notifications, with the details carried in a DAQAppEventArg.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public delegate void delegateDAQAppStatusChange(object sender, DAQAppEventArg appEventArg);
}
