/*
 * Ties a Poisson strain measurement to the "FPOISSTR" block and reports eFPoissonStrain. The
 * Poisson ratio and bridge settings are inherited and keyed by the channel stored here.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;


namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class FPoissonStrain : PoissonStrain, IFPoissonStrainMeasurement
    {
        public FPoissonStrain(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "FPOISSTR")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eFPoissonStrain; }
        }
    }
}
