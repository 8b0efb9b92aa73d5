/*
 * Ties a Poisson strain measurement to the "FBENPOISSTR" block and reports eFBenPoissonStrain. The
 * Poisson ratio and bridge settings come from PoissonStrain and BridgeStrain, keyed by the stored
 * channel.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class FBenPoissonStrain : PoissonStrain, IFBenPoissonStrainMeasurement
    {
        public FBenPoissonStrain(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "FBENPOISSTR")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eFBenPoissonStrain; }
        }
    }
}
