namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Four-wire resistance channel.
    /// </summary>
    public interface IOhms4wMeasurement : IOhmMeasurement
    {
    }
}
