/*
 * Adds per-channel settings for a 34980 breakout board's digital ports on top of the 8-bit digital
 * read and write channels. Each property forwards to _PropertySetter with a fixed setting name and
 * the owning channel's number, so these classes hold no values of their own.
 */
namespace Keysight.BenchVue.Common.DataloggerProxy
{
    using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
    using Keysight.BenchVue.Common.TypeSystem;
    using Keysight.BenchVue.Common.TypeSystem.DAQ;

    //  Additional 34980 Breakout Board commands for the generic proxy.
    internal class Digital34980Read : DigitalRead8Bit, I34980DigitalRead
    {
        /// <summary>
        /// Passes every argument unchanged to the 8-bit read base; this class only adds properties.
        /// </summary>
        public Digital34980Read(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(oChannel, IoObject, parentBlock)
        {
        }

        /// <summary>
        /// Setter and getter both use "AutoChannelDelay", so a set and a later get reach the same
        /// channel setting.
        /// </summary>
        public bool IsAutoChannelDelay
        {
            set { _PropertySetter.SetBooleanProperty("AutoChannelDelay", value, _owner.ChannelNo); }
            get { return _PropertySetter.GetBooleanProperty("AutoChannelDelay", _owner.ChannelNo); }
        }

        public double DelayTime
        {
            set { _PropertySetter.SetDoubleProperty("ChannelDelay", value, _owner.ChannelNo); }
            get { return _PropertySetter.GetDoubleProperty("ChannelDelay", _owner.ChannelNo); }
        }

        public enumDigitalPortWidth PortWidth
        {
            set { _PropertySetter.SetEnumProperty("PortWidth", value, _owner.ChannelNo, false, true); }
            // The getter is given the enum type and casts its result back to enumDigitalPortWidth.
            get { return (enumDigitalPortWidth)_PropertySetter.GetEnumProperty("PortWidth", typeof(enumDigitalPortWidth), _owner.ChannelNo); }
        }
    }

    internal class Digital34980Write : DigitalWrite8Bit, I34980DigitalWrite
    {
        public Digital34980Write(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(oChannel, IoObject, parentBlock)
        {
        }

        /// <summary>
        /// Uses the same "PortWidth" setting name as the read channel.
        /// </summary>
        public enumDigitalPortWidth PortWidth
        {
            set { _PropertySetter.SetEnumProperty("PortWidth", value, _owner.ChannelNo, false, true); }
            get { return (enumDigitalPortWidth)_PropertySetter.GetEnumProperty("PortWidth", typeof(enumDigitalPortWidth), _owner.ChannelNo); }
        }
    }
}
