/*
 * Exposes four unsigned 32-bit pattern-comparison settings for a digital input channel: two data
 * words and two mask words. Each accessor holds no local state. It forwards a fixed key string and
 * the owning channel's number, both taken from the base AlarmSettings, to the shared property
 * setter, so every read and write goes to that store.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using System.ComponentModel;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    /// <summary>
    /// Class to manage digital alarm settings for Keysight34980A
    /// </summary>
    [TsTrace()]
    internal class AlarmSettingsDigital34980A : AlarmSettings, IAlarmSettingDigital34980A
    {
        #region IAlarmSettingDigital34980A Members

        /// <summary>
        /// Passes the channel, device and parent block straight to AlarmSettings; nothing else is
        /// set up here.
        /// </summary>
        public AlarmSettingsDigital34980A(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) :
            base(oChannel, IoObject, parentBlock)
        {
        }

        [DisplayName("Current UInt32 Pattern comparison data word")]
        [Category("General")]
        [Description("Current UInt32 pattern used in pattern comparison for digital input channel")]
        public uint PatternCompDataWord
        {
            get
            {
                // This key string must match the one in the setter exactly, or reads and writes
                // would address different entries.
                return _PropertySetter.GetUIntProperty("PatterenComparisonDataWord", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetUIntProperty("PatterenComparisonDataWord", value, _owner.ChannelNo);
            }
        }

        [DisplayName("Pattern comparison data low pattern")]
        [Category("General")]
        [Description("Pattern in pattern comparison for the lower 32  digital input channel")]
        public uint PatternCompDataLWord
        {
            get
            {
                // The L-word uses its own key, so it is stored apart from the current data word.
                return _PropertySetter.GetUIntProperty("PatterenComparisonDataLWord", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetUIntProperty("PatterenComparisonDataLWord", value, _owner.ChannelNo);
            }
        }
        /// <summary>
        /// DisplayName, Category and Description only change how a property browser labels and
        /// groups this value, not how it is stored.
        /// </summary>
        [DisplayName("Current UInt32 Pattern comparison mask word")]
        [Category("General")]
        [Description("Current UInt32 pattern mask used in pattern comparison for digital input channel")]
        public uint PatternCompMaskWord
        {
            get
            {
                return _PropertySetter.GetUIntProperty("PatterenComparisonMaskWord", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetUIntProperty("PatterenComparisonMaskWord", value, _owner.ChannelNo);
            }
        }
        [DisplayName("Pattern comparison mask low pattern")]
        [Category("General")]
        [Description("Pattern mask in pattern comparison for the lower 32  digital input channel")]
        public uint PatternCompMaskLWord
        {
            get
            {
                return _PropertySetter.GetUIntProperty("PatterenComparisonMaskLWord", _owner.ChannelNo);
            }
            set
            {
                // The value is written under the channel number, so each channel keeps its own low
                // mask.
                _PropertySetter.SetUIntProperty("PatterenComparisonMaskLWord", value, _owner.ChannelNo);
            }
        }
        #endregion
    }
}
