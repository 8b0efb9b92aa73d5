/*
 * Extends the scan measurement with a lower frequency limit chosen from enumLowerFrequencyLimit.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IACMeasurement : IScanMeasurement
    {
        enumLowerFrequencyLimit LowFrequencyLimit { get; set; }
    }
}
