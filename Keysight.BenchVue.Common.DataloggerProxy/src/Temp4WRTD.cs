/*
 * Binds an RTD temperature measurement to the "TEMP4WRTD" block and reports eTemp4WRTD. Units, RTD
 * type, R0 value and the reference flag are inherited from TempRTD.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class Temp4WRTD : TempRTD, ITemp4WRTDMeasurement
    {
        public Temp4WRTD(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "TEMP4WRTD")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eTemp4WRTD; }
        }
    }

}
