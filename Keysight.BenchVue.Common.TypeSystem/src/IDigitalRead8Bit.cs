/*
 * Digital read measurement that exposes the data read back as a read-only string.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigitalRead8Bit : IDigitalMeasurement
    {
        string ReadDigitalData { get; }
    }
}
