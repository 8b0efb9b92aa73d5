namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer half-bridge Poisson strain channel.
    /// </summary>
    public interface IDigiHalfPoisonStrainMeasurement : IDigiPoisonStrainMeasurement
    {
    }
}
