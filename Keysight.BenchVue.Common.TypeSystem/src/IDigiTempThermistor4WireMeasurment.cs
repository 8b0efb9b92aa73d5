namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer four-wire thermistor temperature channel.
    /// </summary>
    public interface IDigiTempThermistor4WireMeasurment : IDigiTempThermistor2WireMeasurment
    {
    }
}
