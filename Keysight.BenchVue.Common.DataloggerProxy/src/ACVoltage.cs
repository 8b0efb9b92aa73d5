/*
 * Binds an AC voltage measurement to the "VOLT:AC" setting block and reports it as eACVolts. The
 * scan channel is stored only after the base constructor has run.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class ACVoltage : ACMeasurement, IACVoltMeasurement
    {
        public ACVoltage(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "VOLT:AC")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eACVolts; }
        }

     }
}
