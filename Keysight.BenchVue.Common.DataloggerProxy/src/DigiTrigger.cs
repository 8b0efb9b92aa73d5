/*
 * Each accessor passes two keys to the _PropertySetter inherited from BasicSettings: a
 * DAQProxyConstants property name and the owner's channel number. The class therefore holds no
 * setting values of its own. The base is built with the trigger-condition block constant next to
 * the device and parent block. Enum properties pass their enum type to GetEnumProperty and cast
 * the returned object back, while ints and floats use the Int and Single pairs.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    /// <summary>
    /// Trigger-condition settings of one digitizer channel; every property is scoped to the
    /// owner's ChannelNo.
    /// </summary>
    internal class DigiTrigger : BasicSettings, IDigiTrigger
    {
        /// <summary>
        /// ChannelNo is read on every get and set, not captured here, so the properties follow
        /// whatever number the owner reports at that moment.
        /// </summary>
        protected readonly IDigiChannelSettings _owner;

        /// <summary>
        /// oChannel is stored as given; each accessor dereferences it, so it must be non-null
        /// before any property is read or set.
        /// </summary>
        public DigiTrigger(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, DAQProxyConstants.TriggerConditionBlock)
        {
            _owner = oChannel;
        }

        public enumTriggerSource TriggerSource
        {
            get { return (enumTriggerSource)_PropertySetter.GetEnumProperty(DAQProxyConstants.DigiTriggerSourceProperty, typeof(enumTriggerSource), _owner.ChannelNo); }
            set { _PropertySetter.SetEnumProperty(DAQProxyConstants.DigiTriggerSourceProperty, value, _owner.ChannelNo); }
        }

        public enumDigiArmSource ArmSource
        {
            get { return (enumDigiArmSource)_PropertySetter.GetEnumProperty(DAQProxyConstants.DigiArmSourceTypeProperty, typeof(enumDigiArmSource), _owner.ChannelNo); }
            set { _PropertySetter.SetEnumProperty(DAQProxyConstants.DigiArmSourceTypeProperty, value, _owner.ChannelNo); }
        }

        public int TriggerCount
        {
            get { return _PropertySetter.GetIntProperty(DAQProxyConstants.DigiTriggerCountProperty, _owner.ChannelNo); }
            set { _PropertySetter.SetIntProperty(DAQProxyConstants.DigiTriggerCountProperty, value, _owner.ChannelNo); }
        }

        public enumDigiSlope TriggerSlope
        {
            get { return (enumDigiSlope)_PropertySetter.GetEnumProperty(DAQProxyConstants.DigiTriggerSlopeProperty, typeof(enumDigiSlope), _owner.ChannelNo); }
            set { _PropertySetter.SetEnumProperty(DAQProxyConstants.DigiTriggerSlopeProperty, value, _owner.ChannelNo); }
        }

        /// <summary>
        /// Delay and level go through the Single accessors, so their values carry float precision.
        /// </summary>
        public float TriggerDelay
        {
            get { return _PropertySetter.GetSingleProperty(DAQProxyConstants.DigiTriggerDelayProperty, _owner.ChannelNo); }
            set { _PropertySetter.SetSingleProperty(DAQProxyConstants.DigiTriggerDelayProperty, value, _owner.ChannelNo); }
        }

        public float TriggerLevel
        {
            get { return _PropertySetter.GetSingleProperty(DAQProxyConstants.DigiTriggerLevelProperty, _owner.ChannelNo); }
            set { _PropertySetter.SetSingleProperty(DAQProxyConstants.DigiTriggerLevelProperty, value, _owner.ChannelNo); }
        }

        public int TriggerMasterChannel
        {
            get { return _PropertySetter.GetIntProperty(DAQProxyConstants.DigiTriggerMasterChannelProperty, _owner.ChannelNo); }
            set { _PropertySetter.SetIntProperty(DAQProxyConstants.DigiTriggerMasterChannelProperty, value, _owner.ChannelNo); }
        }
    }
}
