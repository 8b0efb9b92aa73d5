namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Full-bridge bending Poisson strain channel.
    /// </summary>
    public interface IFBenPoissonStrainMeasurement : IPoissonStrainMeasurement
    {
    }
}
