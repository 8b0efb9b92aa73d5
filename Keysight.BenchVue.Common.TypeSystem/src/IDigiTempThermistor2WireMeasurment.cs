/*
 * Two-wire thermistor digitizer temperature measurement with a subtype taken from
 * enumTempThermSubType.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiTempThermistor2WireMeasurment : IDigiTempMeasurement
    {
        enumTempThermSubType TempThermSubType
        {
            get;
            set;
        }
    }
}
