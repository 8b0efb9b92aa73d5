/*
 * Shared base for RTD temperature measurements. Each property maps to a named setting on the block
 * chosen by the subclass and is read and written through the property setter for the owning
 * channel's number. The reference flag applies only on devices reporting IsBlancaModel or
 * Is34980Model; on others it reads false and ignores writes.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class TempRTD : NPLCMeasurement, ITempRTDMeasurement
    {
        /// <summary>
        /// This constructor does not set the channel. Each subclass must assign _owner in its own
        /// constructor, because every property reads its ChannelNo.
        /// </summary>
        public TempRTD(Device IoObject, SettingBlock parentBlock, string strBlockName)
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

        public enumRTDType RTD
        {
            get
            {
                return (enumRTDType)_PropertySetter.GetEnumProperty("RTDType", typeof(enumRTDType), _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetEnumProperty("RTDType", value, _owner.ChannelNo, false, true);
            }
        }

        public double R0Value
        {
            get
            {
                return _PropertySetter.GetDoubleProperty("ROValue", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetDoubleProperty("ROValue", value, _owner.ChannelNo);
            }
        }

        public bool IsSetReference
        {
            get
            {
                // The check short-circuits: on other models the stored setting is never read and
                // false is returned, whatever value it holds.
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
