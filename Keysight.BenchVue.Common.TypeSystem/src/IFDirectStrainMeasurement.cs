namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Four-wire direct strain channel.
    /// </summary>
    public interface IFDirectStrainMeasurement : IDirectStrainMeasurement
    {
    }
}
