/*
 * Binds a thermistor temperature measurement to the "TEMPTHERM" block and reports eTempTherm.
 * Units, subtype and the reference flag come from TempTherm, keyed by the stored channel.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;


namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class Temp2WTherm : TempTherm, ITemp2WThermMeasurement
    {
        public Temp2WTherm(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "TEMPTHERM")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eTempTherm; }
        }
    }
}
