namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Two-wire direct strain channel.
    /// </summary>
    public interface ITWDirectStrainMeasurement : IDirectStrainMeasurement
    {
    }
}
