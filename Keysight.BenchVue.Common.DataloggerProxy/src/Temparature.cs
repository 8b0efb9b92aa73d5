/*
 * Binds the general temperature measurement to the "TEMP" block and reports eTemp. Its properties
 * cover units, a thermocouple check flag, the reference junction type and value, and a temperature
 * subtype. Each is stored as a named setting keyed by the owning channel's number through the
 * shared property setter.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class Temparature : NPLCMeasurement, ITempMeasurement
    {
        public Temparature(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "TEMP")
        {
            // This is set after the base constructor finishes, and every property depends on it.
            _owner = oChannel;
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

        public bool IsThermoCouple
        {
            get
            {
                return _PropertySetter.GetBooleanProperty("ThermoCoupleCheck", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetBooleanProperty("ThermoCoupleCheck", value, _owner.ChannelNo);
            }
        }

        public enumRJTType RJT
        {
            get
            {
                // The setting is fetched by enum type and cast back to enumRJTType.
                return (enumRJTType)_PropertySetter.GetEnumProperty("RJunctionType", typeof(enumRJTType), _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetEnumProperty("RJunctionType", value, _owner.ChannelNo, false, true);
            }
        }

        public double RJTValue
        {
            get
            {
                // RJTValue keeps the numeric reference junction value under its own key, separate
                // from the RJT type above. Neither property checks the other.
                return _PropertySetter.GetDoubleProperty("RJunctionValue", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetDoubleProperty("RJunctionValue", value, _owner.ChannelNo);
            }
        }

        public enumTemparatureSubType TemparatureSubType
        {
            get
            {
                // The setting key is spelled "TemperatureSubType", unlike the type and property
                // names.
                return (enumTemparatureSubType)_PropertySetter.GetEnumProperty("TemperatureSubType", typeof(enumTemparatureSubType), _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetEnumProperty("TemperatureSubType", value, _owner.ChannelNo, false, true);
            }
        }


        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eTemp; }
        }
    }
}
