namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// AC current channel.
    /// </summary>
    public interface IACCurrentMeasurement : IACMeasurement
    {
    }
}
