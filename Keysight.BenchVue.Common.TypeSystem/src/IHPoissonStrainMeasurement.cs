namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Half-bridge Poisson strain channel.
    /// </summary>
    public interface IHPoissonStrainMeasurement : IPoissonStrainMeasurement
    {
    }
}
