/*
 * Digital measurement that writes a DAC voltage and carries a FunctionLock string.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDACWriteVolt : IDigitalMeasurement
    {
        double DACVoltage { get; set; }
        string FunctionLock { get; set; }
    }
}
