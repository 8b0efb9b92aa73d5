/*
 * Strain measurement that adds an excitation type and an excitation voltage.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IBridgeStrainMeasurement : IStrainMeasurement
    {
        enumStrainExcitationType ExcitationType { get; set; }
        double ExcitationVoltage { get; set; }
    }
}
