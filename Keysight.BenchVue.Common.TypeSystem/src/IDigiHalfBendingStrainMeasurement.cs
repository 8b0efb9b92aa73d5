namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer half-bridge bending strain channel.
    /// </summary>
    public interface IDigiHalfBendingStrainMeasurement : IDigiStrainMeasurement
    {
    }
}
