namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer DC current channel.
    /// </summary>
    public interface IDigiCurrentDCMeasurement : IDigiSignalBaseMeasurement
    {
    }
}
