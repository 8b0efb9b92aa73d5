namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Capacitance channel.
    /// </summary>
    public interface ICapacitanceMeasurement : IScanMeasurement
    {
    }
}
