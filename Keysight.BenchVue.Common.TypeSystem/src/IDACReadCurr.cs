namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// DAC channel read back as current.
    /// </summary>
    public interface IDACReadCurr : IDigitalMeasurement
    {
    }
}
