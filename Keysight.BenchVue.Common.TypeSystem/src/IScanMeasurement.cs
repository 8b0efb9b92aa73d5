/*
 * Scan measurement that adds a channel delay, either automatic or a fixed DelayTime.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IScanMeasurement : IBasicMeasurement
    {
        bool IsAutoChannelDelay { get; set; }
        double DelayTime { get; set; }
    }
}
