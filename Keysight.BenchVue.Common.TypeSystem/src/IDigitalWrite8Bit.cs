/*
 * Digital write measurement that holds the output data as a uint, along with a DAC voltage.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigitalWrite8Bit : IDigitalMeasurement
    {
        double DACVoltage { get; set; }
        uint DigitalOutputData { get; set; }
    }
}
