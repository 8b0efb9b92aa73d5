namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer full-bridge bending strain channel.
    /// </summary>
    public interface IDigiFullBendingStrainMeasurement : IDigiStrainMeasurement
    {
    }
}
