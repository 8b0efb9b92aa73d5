namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// AC voltage channel.
    /// </summary>
    public interface IACVoltMeasurement : IACMeasurement
    {
    }
}
