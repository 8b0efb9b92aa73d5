/*
 * Binds a thermistor temperature measurement to the "TEMP4WTHERM" block and reports eTemp4WTherm.
 * Units, subtype and the reference flag come from TempTherm, keyed by the stored channel.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class Temp4WTherm : TempTherm, ITemp4WThermMeasurement
    {
        public Temp4WTherm(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "TEMP4WTHERM")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eTemp4WTherm; }
        }
    }
}
