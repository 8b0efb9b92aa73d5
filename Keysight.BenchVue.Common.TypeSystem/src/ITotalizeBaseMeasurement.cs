/*
 * Totalizer measurement base that selects which edge slope is counted.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface ITotalizeBaseMeasurement : IDigitalMeasurement
    {
        enumTotalieSlopeType EdgeToCount { get; set; }
    }
}
