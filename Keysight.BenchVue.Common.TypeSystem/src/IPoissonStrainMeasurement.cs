/*
 * Bridge strain measurement that adds a Poisson ratio to the inherited excitation settings.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IPoissonStrainMeasurement : IBridgeStrainMeasurement
    {
        double PoissonRatio { get; set; }
    }
}
