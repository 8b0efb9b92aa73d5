/*
 * Binds an RTD temperature measurement to the "TEMP2WRTD" block and reports eTemp2WRTD. Units, RTD
 * type, R0 value and the reference flag are inherited from TempRTD.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class Temp2WRTD : TempRTD, ITemp2WRTDMeasurement
    {
        public Temp2WRTD(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "TEMP2WRTD")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eTemp2WRTD; }
        }

   }

}
