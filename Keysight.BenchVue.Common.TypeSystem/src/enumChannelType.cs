/*
 * Channel kinds: scan, switch, several computed variants, 34980 digital scan channels, and
 * digitizer channels.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumChannelType
    {
        eScanChannel,
        eSwitchChannel,
        eComputedChannel,
        eComputedChannelButton,
        eBuiltInComputedChannel,
        eDigital34980ScanChannel,
        eDigitizerChannel,
        eDigitizerComputedChannel
    }
}
