/*
 * Holds the strain settings shared by digitizer strain measurements. Each property reads or writes
 * one per-channel double through the inherited `_PropertySetter`, keyed by a setting name and the
 * owner's channel number. The Poisson class adds a ratio on top of excitation voltage and gage
 * factor. Neither class picks a block name or sets `_owner`; the concrete subclasses do both.
 */
namespace Keysight.BenchVue.Common.DataloggerProxy
{
    using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
    using Keysight.BenchVue.Common.TypeSystem.DAQ;
    internal class DigitizerStrainMeasurement : DigitalSignalBaseMeasurement, IDigiStrainMeasurement, IDigiSignalBaseMeasurement, IBasicSettings
    {
        /// <summary>
        /// Only forwards the block name; `_owner` is still unset when this returns, so a subclass
        /// constructor has to assign it.
        /// </summary>
        public DigitizerStrainMeasurement(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }
        public double ExcitationVoltage
        {
            // Reads _owner on every access, so a subclass must assign _owner before either
            // property is touched.
            get => this._PropertySetter.GetDoubleProperty("ExcitationVolt", this._owner.ChannelNo);
            set => this._PropertySetter.SetDoubleProperty("ExcitationVolt", value, this._owner.ChannelNo);
        }
        public double GageFactor
        {
            get => this._PropertySetter.GetDoubleProperty("GageFactor", this._owner.ChannelNo);
            set => this._PropertySetter.SetDoubleProperty("GageFactor", value, this._owner.ChannelNo);
        }
    }
    internal class DigitizerPoisonStrainMeasurement : DigitizerStrainMeasurement, IDigiPoisonStrainMeasurement
    {
        public DigitizerPoisonStrainMeasurement(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }
        /// <summary>
        /// Stored under the setting key "PoissonRatio", next to "ExcitationVolt" and "GageFactor"
        /// for the same channel.
        /// </summary>
        public double PoisonRatio
        {
            get => this._PropertySetter.GetDoubleProperty("PoissonRatio", this._owner.ChannelNo);
            set => this._PropertySetter.SetDoubleProperty("PoissonRatio", value, this._owner.ChannelNo);
        }
    }
}
