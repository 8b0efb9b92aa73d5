namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Four-wire thermistor temperature channel.
    /// </summary>
    public interface ITemp4WThermMeasurement : ITempThermMeasurement
    {
    }
}
