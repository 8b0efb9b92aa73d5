/*
 * Digitizer voltage measurement with a flag that marks it for power analysis.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiVoltMeasurement : IDigiSignalBaseMeasurement
    {
        bool IsPowerAnalysis
        {
            get;
            set;
        }
    }
}
