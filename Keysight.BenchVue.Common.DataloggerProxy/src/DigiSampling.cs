/*
 * Exposes four sampling settings of a digital channel (filter mode, pre-trigger count, sample
 * count and sample rate) as properties that read and write through the inherited _PropertySetter.
 * Each accessor passes the owning channel's ChannelNo. The setter uses that number to fill the
 * query template and to append a "(@n)" channel list to set commands. The base constructor
 * receives the block name "SamplingCondition", and all four property names are passed to the
 * setter as given.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Keysight.BenchVue.Common.DataloggerProxy;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class DigiSampling : BasicSettings, IDigiSampling
    {


        #region Variables
        /// <summary>
        /// Supplies the ChannelNo for every query and command; it is dereferenced on each access,
        /// so it must not be null.
        /// </summary>
        protected readonly IDigiChannelSettings _owner;


        #endregion Variables
        public DigiSampling(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock
            )
            : base(IoObject, parentBlock, "SamplingCondition")
        {
            _owner = oChannel;
        }



        #region IDigiSampling Common
        public enumDigiFilterMode FilterMode
        {
            get
            {
                // GetEnumProperty returns a boxed value that is null when the reply matches no
                // member, and unboxing null to enumDigiFilterMode throws NullReferenceException.
                return (enumDigiFilterMode)_PropertySetter.GetEnumProperty("FilterMode", typeof(enumDigiFilterMode), _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetEnumProperty("FilterMode", value, _owner.ChannelNo);
            }
        }

        public int PreTrgCount
        {
            get
            {
                // Integer reads parse the reply as a double and truncate it, so a reply "1.0E+03"
                // gives 1000 and a reply "INF" gives -1.
                return _PropertySetter.GetIntProperty("PreTrgCount", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetIntProperty("PreTrgCount", value, _owner.ChannelNo);
            }
        }

        public int SampleCount
        {
            get
            {
                return _PropertySetter.GetIntProperty("SampleCount", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetIntProperty("SampleCount", value, _owner.ChannelNo);
            }
        }

        public double SampleRate
        {
            get
            {
                return _PropertySetter.GetDoubleProperty("SampleRate", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetDoubleProperty("SampleRate", value, _owner.ChannelNo);
            }
        }
        #endregion IDigiSampling Common
    }
}
