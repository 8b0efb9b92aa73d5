/*
 * Digital measurement that writes a DAC current and carries a FunctionLock string.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDACWriteCurr : IDigitalMeasurement
    {
        double DACCurrent { get; set; }
        string FunctionLock { get; set; }
    }
}
