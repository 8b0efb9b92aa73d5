namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Two-wire thermistor temperature channel.
    /// </summary>
    public interface ITemp2WThermMeasurement : ITempThermMeasurement
    {
    }
}
