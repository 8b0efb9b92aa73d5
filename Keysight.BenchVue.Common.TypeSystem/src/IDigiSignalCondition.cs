/*
 * Digitizer input conditioning: coupling, either AC or DC, and the input type.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiSignalCondition : IBasicSettings
    {
        enumDigiCoupling InputCoupling { get; set; }
        enumDigiType InputType { get; set; }
    }
}
