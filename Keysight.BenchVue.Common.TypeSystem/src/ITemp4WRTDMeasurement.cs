namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Four-wire RTD temperature channel.
    /// </summary>
    public interface ITemp4WRTDMeasurement : ITempRTDMeasurement
    {
    }
}
