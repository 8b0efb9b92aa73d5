using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Keysight.BenchVue.Common.GenericProxy.PropertyTool;
using Keysight.BenchVue.Common.DAQProxy.ModelConfiguration;
using Keysight.BenchVue.Common.DAQProxy;


namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class FPoissonStrain : PoissonStrain, IFPoissonStrainMeasurement
    {
        /// <summary>
        /// Registers under "FPOISSTR"; _owner is assigned here because the PoissonStrain
        /// constructor leaves it unset.
        /// </summary>
        public FPoissonStrain(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "FPOISSTR")
        {
            _owner = oChannel;
        }

        /// <summary>
        /// Reported type must stay paired with the "FPOISSTR" block name passed above.
        /// </summary>
        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.F_POISSON_STRAIN; }
        }
    }
}
