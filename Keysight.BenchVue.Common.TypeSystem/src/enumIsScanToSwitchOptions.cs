/*
 * Mode choice for a channel: scan, switch, or eNone.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumIsScanToSwitchOptions
    {
        eScan = 0,
        eSwitch,
        eNone
    }
}
