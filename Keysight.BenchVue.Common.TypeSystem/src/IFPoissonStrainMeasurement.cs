namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Full-bridge Poisson strain channel.
    /// </summary>
    public interface IFPoissonStrainMeasurement : IPoissonStrainMeasurement
    {
    }
}
