/*
 * Base strain measurement built on NPLC settings that adds the gage factor.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IStrainMeasurement : INPLCMeasurement
    {
        double GageFactor { get; set; }
    }
}
