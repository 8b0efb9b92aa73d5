/*
 * Digitizer strain measurement with gage factor and excitation voltage settings.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiStrainMeasurement : IDigiSignalBaseMeasurement
    {
        double GageFactor { get; set; }

        double ExcitationVoltage { get; set; }
    }
}
