/*
 * Strain measurement that adds a GageOhm value to the inherited gage factor.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDirectStrainMeasurement : IStrainMeasurement
    {
        double GageOhm { get; set; }
    }
}
