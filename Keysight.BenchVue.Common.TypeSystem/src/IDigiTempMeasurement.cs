/*
 * Base for digitizer temperature measurements that adds the unit as a string.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiTempMeasurement : IDigiSignalBaseMeasurement
    {
        string Unit { get; set; }
    }
}
