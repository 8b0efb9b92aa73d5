/*
 * Exposes one scan channel's alarm configuration from the "Alarm" setting block. Each value is
 * read from or written to the instrument, or kept as stored simulated state when the device is
 * simulated. Most properties pass a setting-block property name and the owning channel's number to
 * the inherited property setter, so each access affects only that channel. The alarm source is
 * handled here directly: reading it on hardware searches the alarm outputs for this channel, and
 * writing it sends one command with an explicit channel list.
 */
using System;
using System.Linq;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    class AlarmSettings : BasicSettings, IAlarmSettings
    {
        /// <summary>
        /// The channel these alarm settings belong to; only its ChannelNo is used, as the channel
        /// argument of every read and write.
        /// </summary>
        protected readonly IScanChannelSettings _owner;

        public AlarmSettings(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "Alarm")
        {
            _owner = oChannel;
        }

        public enumAlarmType AlarmType
        {
            get
            {
                enumAlarmType eType = default(enumAlarmType);
                // AlarmSource holds both a query template and a command template, and the
                // placeholder in each is filled with an alarm type's description text.
                var property = _SettingBlock.GetProperty("AlarmSource");
                string query = property.QueryString;

                if (m_IoObject.IsSimulated)
                {
                    var response = _PropertySetter.GetSimulatedState(property);
                    // Simulated state holds the description text written by the setter, and it is
                    // mapped back to the enum value here.
                    return (enumAlarmType)EnumHelper.GetValueFromEnumDescription(typeof(enumAlarmType), response);
                }
                
                // Hardware path queries alarm outputs 1 to 4 in turn (SW and None have no number to
                // ask) and takes the first whose returned channel list contains this channel
                // number; if none lists it, the default enum value is returned.
                foreach (var type in (Enum.GetValues(typeof(enumAlarmType)) as enumAlarmType[]).Where(t => t <= enumAlarmType.eAlarm4))
                {
                    string command = string.Format(query, EnumHelper.GetEnumDescription(type));
                    var values = ProxyHelper.ArrayFromResponse(m_IoObject.Query(command));
                    // The match is against the channel number's text, such as "205". A null parsed
                    // response is skipped and does not throw.
                    if (values != null && values.Contains(_owner.ChannelNo.ToString()))
                    {
                        eType = type;
                        // The first output that lists the channel wins, in the order of the enum's
                        // values, so later outputs are not queried.
                        break;
                    }
                }
                return eType;
            }

            set
            {
                var property = _SettingBlock.GetProperty("AlarmSource");
                if (m_IoObject.IsSimulated)
                {
                    // Stores the description text, which is the form the simulated getter parses
                    // back.
                    _PropertySetter.SetSimulatedState(property, EnumHelper.GetEnumDescription(value));
                    return;
                }

                string command = string.Format(property.CommandString, EnumHelper.GetEnumDescription(value));
                // Limits the command to this channel; for example, ChannelNo 205 adds the suffix "
                // (@205)".
                command += " (@" + _owner.ChannelNo + ")";
                m_IoObject.Command(command, true);
            }
        }

        public bool IsAlarmLowEnable
        {
            get { return _PropertySetter.GetBooleanProperty("LowAlarmState", _owner.ChannelNo); }
            set { _PropertySetter.SetBooleanProperty("LowAlarmState", value, _owner.ChannelNo); }
        }

        public bool IsAlarmUpperEnable
        {
            get { return _PropertySetter.GetBooleanProperty("UpperAlarmState", _owner.ChannelNo); }
            set { _PropertySetter.SetBooleanProperty("UpperAlarmState", value, _owner.ChannelNo); }
        }

        public double AlarmLowLimit
        {
            get { return (double)_PropertySetter.GetDoubleProperty("LowerAlarmLimit", _owner.ChannelNo); }
            set { _PropertySetter.SetDoubleProperty("LowerAlarmLimit", value, _owner.ChannelNo); }
        }

        public double AlarmUpperLimit
        {
            get { return (double)_PropertySetter.GetDoubleProperty("UpperAlarmLimit", _owner.ChannelNo); }
            set { _PropertySetter.SetDoubleProperty("UpperAlarmLimit", value, _owner.ChannelNo); }
        }

        /// <summary>
        /// The pattern comparison names must match the setting block's entries exactly as spelled
        /// here, because each access finds its property by that string.
        /// </summary>
        public uint PatternCompData
        {
            get { return _PropertySetter.GetUIntProperty("PatterenComparisonData", _owner.ChannelNo); }
            set { _PropertySetter.SetUIntProperty("PatterenComparisonData", value, _owner.ChannelNo); }
        }

        public uint PatternCompMask
        {
            get { return _PropertySetter.GetUIntProperty("PatterenComparisonMask", _owner.ChannelNo); }
            set { _PropertySetter.SetUIntProperty("PatterenComparisonMask", value, _owner.ChannelNo); }
        }

        public bool IsPatternCompEnable
        {
            get { return _PropertySetter.GetBooleanProperty("PatterenComparisonState", _owner.ChannelNo); }
            set { _PropertySetter.SetBooleanProperty("PatterenComparisonState", value, _owner.ChannelNo); }
        }

        public enumAlarmTestType PatternCompType
        {
            // The target enum type is passed so that the stored value comes back as an
            // enumAlarmTestType.
            get { return (enumAlarmTestType)_PropertySetter.GetEnumProperty("PatterenComparisonType", typeof(enumAlarmTestType), _owner.ChannelNo); }
            set { _PropertySetter.SetEnumProperty("PatterenComparisonType", value, _owner.ChannelNo); }
        }
    }
}
