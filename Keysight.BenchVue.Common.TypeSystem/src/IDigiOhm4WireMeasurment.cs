namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer four-wire resistance channel.
    /// </summary>
    public interface IDigiOhm4WireMeasurment : IDigiSignalBaseMeasurement
    {
    }
}
