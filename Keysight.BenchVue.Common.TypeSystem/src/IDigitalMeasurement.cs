namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digital, DAC and totalizer channel functions.
    /// </summary>
    public interface IDigitalMeasurement : IBasicMeasurement
    {
    }
}
