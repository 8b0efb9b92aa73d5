/*
 * Ties a Poisson strain measurement to the "HPOISSTR" block and reports eHPoissonStrain. The
 * Poisson ratio and bridge settings are inherited and keyed by the channel stored here.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;



namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class HPoissonStrain : PoissonStrain, IHPoissonStrainMeasurement
    {
        public HPoissonStrain(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "HPOISSTR")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eHPoissonStrain; }
        }
    }
}
