using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;


namespace Keysight.BenchVue.Common.DataloggerProxy
{
    /// <summary>
    /// Quarter-bridge bending strain measurement on the "QBENSTR" block; all bridge settings come from
    /// BridgeStrain.
    /// </summary>
    internal class QBendingStrain : BridgeStrain, IQBendingStrainMeasurement
    {
        /// <summary>
        /// The channel is stored after the base constructor runs, so anything the base does during
        /// construction cannot read the channel number through _owner yet.
        /// </summary>
        public QBendingStrain(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "QBENSTR")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eQBendingStrain; }
        }
    }
}
