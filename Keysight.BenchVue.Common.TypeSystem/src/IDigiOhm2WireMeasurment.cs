namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer two-wire resistance channel.
    /// </summary>
    public interface IDigiOhm2WireMeasurment : IDigiSignalBaseMeasurement
    {
    }
}
