/*
 * Resistance measurement built on NPLC settings that adds an offset compensation switch.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IOhmMeasurement : INPLCMeasurement
    {
        bool OffsetCompensation { get; set; }
    }
}
