namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Totalizer reset on each read.
    /// </summary>
    public interface ITotalizeResetMeasurement : ITotalizeBaseMeasurement
    {
    }
}
