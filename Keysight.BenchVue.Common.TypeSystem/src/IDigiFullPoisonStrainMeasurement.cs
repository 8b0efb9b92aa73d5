namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer full-bridge Poisson strain channel.
    /// </summary>
    public interface IDigiFullPoisonStrainMeasurement : IDigiPoisonStrainMeasurement
    {
    }
}
