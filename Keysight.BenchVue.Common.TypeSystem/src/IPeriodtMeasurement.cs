/*
 * Period measurement that adds an aperture time to the inherited lower frequency limit.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IPeriodtMeasurement : IACMeasurement
    {
        double ApertureTime { get; set; }
    }
}
