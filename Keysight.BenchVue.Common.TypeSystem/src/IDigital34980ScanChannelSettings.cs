/*
 * Scan channel settings that also expose a read-only grouped channel number.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigital34980ScanChannelSettings : IDAQ970ScanChannelSettings
    {
        int GroupedChannelNo { get; }
    }
}
