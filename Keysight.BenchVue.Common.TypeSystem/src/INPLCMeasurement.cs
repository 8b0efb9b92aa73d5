/*
 * Measurement settings that integrate by NPLC or by aperture time, with a flag that turns aperture
 * mode on.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface INPLCMeasurement : IScanMeasurement
    {
        double NPLC { get; set; }
        double ApertureTime { get; set; }
        // for 34980A
        bool IsApertureModeEnabled { get; set; }
    }
}
