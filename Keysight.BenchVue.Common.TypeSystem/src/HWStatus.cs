/*
 * Hardware status values. WaitingForTrigger is pinned to 0, and the other members count up from it
 * in order.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum HWStatus
    {
        WaitingForTrigger = 0,
        TriggerRaised,
        ConfigurationChanged,
        OperationComplete,
        HardwareDisconnected,
        HardwareLocked,
    }
}
