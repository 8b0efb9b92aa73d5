/*
 * RTD temperature settings built on NPLC: a unit string, a reference flag, the RTD type and the R0
 * value.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface ITempRTDMeasurement : INPLCMeasurement
    {
        string Unit { get; set; }
        bool IsSetReference { get; set; }
        enumRTDType RTD { get; set; }
        double R0Value { get; set; }
    }
}
