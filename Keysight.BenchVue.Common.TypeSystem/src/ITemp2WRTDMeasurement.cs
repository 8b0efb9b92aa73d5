namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Two-wire RTD temperature channel.
    /// </summary>
    public interface ITemp2WRTDMeasurement : ITempRTDMeasurement
    {
    }
}
