namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Computed channel built into the instrument.
    /// </summary>
    public interface IBuiltInComputed : IBasicMeasurement
    {
    }
}
