namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer four-wire RTD temperature channel.
    /// </summary>
    public interface IDigiTempRTD4WireMeasurment : IDigiTempRTD2WireMeasurment
    {
    }
}
