/*
 * Two-wire RTD digitizer temperature measurement that adds an R0Value setting.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiTempRTD2WireMeasurment : IDigiTempMeasurement
    {
        double R0Value
        {
            get;
            set;
        }
    }
}
