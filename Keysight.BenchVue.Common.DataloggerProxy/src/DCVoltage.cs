/*
 * Binds a DC voltage measurement to the "VOLT" setting block and exposes two per-channel boolean
 * settings, auto input impedance and set-as-reference. Each is read and written through the shared
 * property setter, keyed by the owning channel's number.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class DCVoltage : NPLCMeasurement, IDCVoltMeasurement
    {
        public DCVoltage(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "VOLT")
        {
            // This is assigned after the base constructor has run. Both properties below read its
            // ChannelNo, so the channel must be set before they are used.
            _owner = oChannel;
            
        }

        public bool IsAutoInputImpedance
        {
            get
            {
                return _PropertySetter.GetBooleanProperty("AutoInputImpedance", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetBooleanProperty("AutoInputImpedance", value, _owner.ChannelNo);
            }
        }

        public bool IsSetReference
        {
            get
            {
                return _PropertySetter.GetBooleanProperty("SetAsReference", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetBooleanProperty("SetAsReference", value, _owner.ChannelNo);
            }
        }

        public override enumMeasurementType MeasurementType
        {
             get { return enumMeasurementType.eDCVolts; }
        }

    }
}
