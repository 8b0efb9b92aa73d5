namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer full-bridge bending Poisson strain channel.
    /// </summary>
    public interface IDigiFullBendingPoisonStrainMeasurement : IDigiPoisonStrainMeasurement
    {
    }
}
