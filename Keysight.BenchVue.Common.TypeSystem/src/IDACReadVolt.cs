namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// DAC channel read back as voltage.
    /// </summary>
    public interface IDACReadVolt : IDigitalMeasurement
    {
    }
}
