namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Totalizer read without reset.
    /// </summary>
    public interface ITotalizeMeasurement : ITotalizeBaseMeasurement
    {
    }
}
