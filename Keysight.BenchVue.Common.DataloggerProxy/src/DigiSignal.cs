/*
 * Reads and writes the input coupling and input type of one digital channel in the
 * "SignalCondition" block, addressing each property by the owning channel's number. The getters
 * pass the enum type to GetEnumProperty and cast the returned object back to that enum.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class DigiSignal : BasicSettings , IDigiSignalCondition
    {
        /// <summary>
        /// The owning channel; its ChannelNo is read on every property access, so a null channel
        /// would make each access throw.
        /// </summary>
        protected readonly IDigiChannelSettings _owner;

        public DigiSignal(IDigiChannelSettings oChannel,Device IoObject,SettingBlock parentBlock) : base(IoObject,parentBlock,"SignalCondition")
        {
            _owner = oChannel;
        }

        public enumDigiCoupling InputCoupling
        {
            get
            {
                return (enumDigiCoupling) _PropertySetter.GetEnumProperty("InputCoupling",typeof(enumDigiCoupling),_owner.ChannelNo);
            }

            set
            {
                _PropertySetter.SetEnumProperty("InputCoupling",value,_owner.ChannelNo);
            }
        }

        public enumDigiType InputType
        {
            get
            {
                return (enumDigiType) _PropertySetter.GetEnumProperty("InputType",typeof(enumDigiType),_owner.ChannelNo);
            }

            set
            {
                _PropertySetter.SetEnumProperty("InputType",value, _owner.ChannelNo);
            }
        }
    }
}
