/*
 * Adds a per-channel Poisson ratio to bridge strain measurements. The subclasses shown supply the
 * block name and set the owning channel, and PoissonRatio uses that channel as the key for every
 * read and write.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;


namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class PoissonStrain : BridgeStrain, IPoissonStrainMeasurement
    {
        public PoissonStrain(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }

        public double PoissonRatio
        {
            get
            {
                return _PropertySetter.GetDoubleProperty("PoissonRatio", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetDoubleProperty("PoissonRatio", value, _owner.ChannelNo);
            }
        }
    }
}
