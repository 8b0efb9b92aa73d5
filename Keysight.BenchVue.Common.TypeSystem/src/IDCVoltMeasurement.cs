/*
 * NPLC-based DC voltage settings that add a reference flag and an automatic input impedance flag.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDCVoltMeasurement : INPLCMeasurement
    {
        bool IsSetReference { get; set; }
        bool IsAutoInputImpedance { get; set; }
    }
}
