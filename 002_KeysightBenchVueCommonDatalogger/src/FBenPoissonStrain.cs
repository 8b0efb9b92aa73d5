using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Keysight.BenchVue.Common.GenericProxy.PropertyTool;
using Keysight.BenchVue.Common.DAQProxy.ModelConfiguration;
using Keysight.BenchVue.Common.DAQProxy;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class FBenPoissonStrain : PoissonStrain, IFBenPoissonStrainMeasurement
    {
        /// <summary>
        /// Registers under "FBENPOISSTR"; _owner is assigned here because the PoissonStrain
        /// constructor leaves it unset.
        /// </summary>
        public FBenPoissonStrain(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "FBENPOISSTR")
        {
            _owner = oChannel;
        }

        /// <summary>
        /// Reported type must stay paired with the "FBENPOISSTR" block name passed above.
        /// </summary>
        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.FBEN_POISSON_STRAIN; }
        }
    }
}
