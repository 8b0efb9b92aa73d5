namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Two-wire resistance channel.
    /// </summary>
    public interface IOhms2wMeasurement : IOhmMeasurement
    {
    }
}
