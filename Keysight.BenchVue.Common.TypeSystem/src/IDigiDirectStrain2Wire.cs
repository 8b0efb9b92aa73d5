/*
 * Digitizer strain measurement that adds GageFactor and GageOhm values.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiDirectStrain2Wire : IDigiSignalBaseMeasurement
    {
        double GageFactor { get; set; }

        double GageOhm { get; set; }
    }
}
