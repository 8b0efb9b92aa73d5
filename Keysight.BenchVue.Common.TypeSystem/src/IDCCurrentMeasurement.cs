namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// DC current channel.
    /// </summary>
    public interface IDCCurrentMeasurement : INPLCMeasurement
    {
    }
}
