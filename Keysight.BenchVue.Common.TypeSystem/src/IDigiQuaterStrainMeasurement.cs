namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer quarter-bridge strain channel.
    /// </summary>
    public interface IDigiQuaterStrainMeasurement : IDigiStrainMeasurement
    {
    }
}
