/*
 * Gives one scan channel's scaling settings, such as function, gain, offset, references, on/off
 * state and unit label, by reading and writing properties of the "Scale" block keyed by the owning
 * channel's number. Most properties pass values straight through the inherited property setter.
 * The label is translated both ways: upper-case unit codes returned by the setter become display
 * spellings on read, and a few display spellings are turned back on write. The dBm reference is
 * read as a number but exposed and written as text.
 */
using System;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class ScaleSettings : BasicSettings, IScaleSettings
    {
        /// <summary>
        /// Source of the channel number passed with every property access; also returned by Owner.
        /// </summary>
        protected readonly IScanChannelSettings _owner;

        public ScaleSettings(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "Scale")
        {
            _owner = oChannel;
        }

        public enumScaleType ScaleFunction
        {
            get
            {
                return (enumScaleType) _PropertySetter.GetEnumProperty("ScaleFunction",typeof(enumScaleType),_owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetEnumProperty("ScaleFunction", value, _owner.ChannelNo);
            }
        }

        public Double Offset
        {
            get
            {
                return _PropertySetter.GetDoubleProperty("Offset",_owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetDoubleProperty("Offset", value, _owner.ChannelNo);
            }
        }

        public bool IsAutoReference
        {
            get
            {
                return _PropertySetter.GetBooleanProperty("AutoReference", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetBooleanProperty("AutoReference", value, _owner.ChannelNo);
            }
        }

        public Double Reference
        {
            get
            {
                return _PropertySetter.GetDoubleProperty("Reference",_owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetDoubleProperty("Reference", value, _owner.ChannelNo);
            }
        }

        public Double DBReference
        {
            get
            {
                return _PropertySetter.GetDoubleProperty("DBReference",_owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetDoubleProperty("DBReference",value,_owner.ChannelNo);
            }
        }


        /// <summary>
        /// Read as a double and formatted with no decimals in the invariant culture, so 50.6
        /// becomes "51" and -13 stays "-13"; the setter passes the given string to
        /// SetStringProperty unchanged rather than parsing it.
        /// </summary>
        public String DBMReference
        {
            get
            {
                return _PropertySetter.GetDoubleProperty("DBMReference", _owner.ChannelNo).ToString("F0", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                _PropertySetter.SetStringProperty("DBMReference", value, _owner.ChannelNo);
            }
        }


        public Double Gain
        {
            get
            {
                return _PropertySetter.GetDoubleProperty("Gain", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetDoubleProperty("Gain", value, _owner.ChannelNo);
            }
        }

        /// <summary>
        /// Scaling on or off is stored under the property name "State".
        /// </summary>
        public bool IsScaleAble
        {
            get
            {
                return _PropertySetter.GetBooleanProperty("State", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetBooleanProperty("State", value, _owner.ChannelNo);
            }
        }

        /// <summary>
        /// Reads pass the stored label, or "" when absent, through Convert2StandardFormat, and
        /// writes pass the value through Convert2LabelFormat, so "s" is written as "SEC" and read
        /// back as "s"; labels outside both tables, such as "mV", go through unchanged.
        /// </summary>
        public String Label
        {
            get
            {
                return Convert2StandardFormat(_PropertySetter.GetStringProperty("Label", "", _owner.ChannelNo));
            }
            set
            {
                _PropertySetter.SetStringProperty("Label", Convert2LabelFormat(value), _owner.ChannelNo, true);
            }
        }

        /// <summary>
        /// Turns upper-case unit codes into display spellings, for example "VDC" to "Vdc" and "SEC"
        /// to "s"; unlisted strings, including null, are returned as given.
        /// </summary>
        private String Convert2StandardFormat(String str)
        {
            String strRet = str;

            switch (str)
            {
                case "VDC":
                    strRet = "Vdc";
                    break;
                case "VAC":
                    strRet = "Vac";
                    break;
                case "OHM":
                    strRet = "Ohm";
                    break;
                case "HZ":
                    strRet = "Hz";
                    break;
                case "SEC":
                    strRet = "s";
                    break;
                case "ADC":
                    strRet = "Adc";
                    break;
                case "AAC":
                    strRet = "Aac";
                    break;
                case "DB":
                    strRet = "dB";
                    break;
                case "WAT":
                    strRet = "W";
                    break;
                // Both "#C" and "?C" map to the degree form only when the device reports
                // IsBlancaModel; on other devices the code is returned unchanged, and the same
                // holds for Fahrenheit below.
                case "#C":
                case "?C":
                    if (m_IoObject.IsBlancaModel)
                    {
                        strRet = "°C";
                    }
                    break;
                case "#F":
                case "?F":
                    if (m_IoObject.IsBlancaModel)
                    {
                        strRet = "°F";
                    }
                    break;
                default:
                    break;
            }

            return strRet;
        }

        /// <summary>
        /// Covers only "s", "W", "°C" and "°F"; labels such as "Vdc" are written in their display
        /// spelling unchanged, and degree labels always become the "#" form whatever the model.
        /// </summary>
        private String Convert2LabelFormat(String str)
        {
            String strRet = str;

            switch (str)
            {
                case "s":
                    strRet = "SEC";
                    break;
                case "W":
                    strRet = "WAT";
                    break;
                case "°C":
                    strRet = "#C";
                    break;
                case "°F":
                    strRet = "#F";
                    break;
                default:
                    break;
            }

            return strRet;
        }

        public IScanChannelSettings Owner { get { return _owner; } }
    }
}
