/*
 * Trigger settings for the instrument: trigger count, timer value and trigger source.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface ITrigger : IBasicSettings
    {
        int TriggerCount { get; set; }
        double TriggerTimer { get; set; }
        enumTriggerSource TriggerSource { get; set; }
    }
}
