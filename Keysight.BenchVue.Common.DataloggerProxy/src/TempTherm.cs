/*
 * Shared base for thermistor temperature measurements. It exposes units, the thermistor subtype
 * and a reference flag as per-channel settings on the subclass's block, all through the property
 * setter.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class TempTherm : NPLCMeasurement, ITempThermMeasurement
    {
        /// <summary>
        /// Every property reads _owner.ChannelNo, so subclasses must assign the channel in their
        /// constructors.
        /// </summary>
        public TempTherm(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }

        public string Unit
        {
            get
            {
                return _PropertySetter.GetStringProperty("Units", "", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetStringProperty("Units", value, _owner.ChannelNo, false, true);
            }
        }

        public enumTempThermSubType TempThermSubType
        {
            get
            {
                // The stored setting is fetched by enum type and cast back to
                // enumTempThermSubType.
                return (enumTempThermSubType)_PropertySetter.GetEnumProperty("TempThermSubType", typeof(enumTempThermSubType), _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetEnumProperty("TempThermSubType", value, _owner.ChannelNo, false, true);
            }
        }

        public bool IsSetReference
        {
            get
            {
                // On models other than these two, the getter returns false without reading the
                // setting. The setter below skips the write, so the flag cannot be changed on
                // those devices.
                return (m_IoObject.IsBlancaModel || m_IoObject.Is34980Model) &&
                    _PropertySetter.GetBooleanProperty("SetAsReference", _owner.ChannelNo);
            }
            set
            {
                if (m_IoObject.IsBlancaModel || m_IoObject.Is34980Model)
                {
                    _PropertySetter.SetBooleanProperty("SetAsReference", value, _owner.ChannelNo);
                }
            }
        }
    }
}
