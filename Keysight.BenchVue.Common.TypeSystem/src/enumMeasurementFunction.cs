/*
 * Measurement functions, from timing results such as rise time and period to amplitude, THD and
 * statistical values. THDN alone carries attributes, so its text reads THD+N.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumMeasurementFunction
    {
        DutyCycle,
        Frequency,
        FallTime,
        NegativeWidth,
        Period,
        PositiveWidth,
        RMS,
        RiseTime,
        Amplitude,
        Magnitude,
        Phase,
        THD,
        [System.ComponentModel.Description("THD+N")]
        [GUITextAttribute("THD+N")]
        THDN,
        SINAD,
        Max,
        Min,
        Average,
        STDEV
    };//end enum enumMeasurementFunction
}
