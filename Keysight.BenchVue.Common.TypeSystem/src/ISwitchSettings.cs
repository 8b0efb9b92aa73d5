/*
 * Switch channel settings with a read-only IsNormalSwitch flag and a settable IsClosed state.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface ISwitchSettings : IScanChannelSettings
    {
        bool IsNormalSwitch { get; }

        bool IsClosed { get; set; }
    }
}
