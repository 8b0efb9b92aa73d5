namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Diode test channel.
    /// </summary>
    public interface IDiodeMeasurement : IScanMeasurement
    {
    }
}
