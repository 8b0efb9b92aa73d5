/*
 * Digitizer trigger settings: source, arm source, count, slope, delay, level and a master channel
 * number. Delay and level are floats, unlike the doubles used in most settings here.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiTrigger : IBasicSettings
    {
        enumTriggerSource TriggerSource { get; set; }
        enumDigiArmSource ArmSource { get; set; }
        int TriggerCount { get; set; }
        enumDigiSlope TriggerSlope { get; set; }
        float TriggerDelay { get; set; }
        float TriggerLevel { get; set; }
        int TriggerMasterChannel { get; set; }
    }
}
