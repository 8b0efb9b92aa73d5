/*
 * Digitizer strain measurement that adds a Poisson ratio value.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiPoisonStrainMeasurement : IDigiStrainMeasurement
    {
        double PoisonRatio { get; set; }
    }
}
