/*
 * Frequency measurement that adds an aperture time to the inherited lower frequency limit.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IFreqMeasurement : IACMeasurement
    {
        double ApertureTime { get; set; }
    }
}
