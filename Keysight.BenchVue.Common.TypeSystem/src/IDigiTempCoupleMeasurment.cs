/*
 * Digitizer temperature measurement that adds a subtype chosen from enumTemparatureSubType.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiTempCoupleMeasurment : IDigiTempMeasurement
    {
        // Temperature in Coupling mode.           
        enumTemparatureSubType TemparatureSubType { get; set; }
    }
}
