/*
 * Defines the concrete digitizer measurement kinds, each tied to a fixed block name such as
 * "VOLT", "CURR" or a strain code, and each reporting its own `enumMeasurementType`. Every
 * constructor passes its block name to the base constructor and then stores the channel as
 * `_owner`, which every accessor reads for `ChannelNo`. The bending-strain classes inherit
 * excitation voltage and gage factor. The two Poisson classes also inherit the ratio.
 */
namespace Keysight.BenchVue.Common.DataloggerProxy
{
    using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
    using Keysight.BenchVue.Common.TypeSystem.DAQ;

    internal class DigitizerVoltMeasurement : DigitalSignalBaseMeasurement, IDigiVoltMeasurement, IDigiSignalBaseMeasurement, IBasicSettings
    {
        /// <summary>
        /// `_owner` is assigned only after the base constructor has returned, so it is not yet set
        /// while the base constructor runs.
        /// </summary>
        public DigitizerVoltMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "VOLT")
        {
            this._owner = oChannel;
        }

        override public enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eDCVolts; }
        }

        /// <summary>
        /// Reads or writes the boolean "Power" setting of this channel, kept alongside the volt
        /// block's other settings.
        /// </summary>
        public bool IsPowerAnalysis
        {
            get { return this._PropertySetter.GetBooleanProperty("Power", this._owner.ChannelNo); }
            set { this._PropertySetter.SetBooleanProperty("Power", value, this._owner.ChannelNo); }
        }
    }

    /// <summary>
    /// Uses block "CURR" and reports `eDCCurrent`, which are the same block name and type as the
    /// scan-side `DCCurrent`, but it derives from the digitizer base.
    /// </summary>
    internal class DigitizerCurrentDCMeasurement : DigitalSignalBaseMeasurement, IDigiCurrentDCMeasurement
    {
        public DigitizerCurrentDCMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "CURR")
        {
            this._owner = oChannel;
        }

		override public enumMeasurementType MeasurementType
		{
			get { return enumMeasurementType.eDCCurrent; }
		}
    }

    /// <summary>
    /// Quarter-bending strain on block "QBENSTR", with excitation voltage and gage factor
    /// inherited.
    /// </summary>
    internal class DigitizerQuaterStrainMeasurement : DigitizerStrainMeasurement, IDigiQuaterStrainMeasurement
    {
        public DigitizerQuaterStrainMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "QBENSTR")
        {
            this._owner = oChannel;
        }

        override public enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eQBendingStrain; }           
        }
    }

    /// <summary>
    /// Half-bending strain on block "HBENSTR"; apart from the block name and reported type, it
    /// matches the quarter and full variants.
    /// </summary>
    internal class DigitizerHalfBendingStrainMeasurement : DigitizerStrainMeasurement, IDigiHalfBendingStrainMeasurement
    {
        public DigitizerHalfBendingStrainMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "HBENSTR")
        {
            this._owner = oChannel;
        }

        override public enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eHBendingStrain; }
        }
    }

    /// <summary>
    /// Full-bending strain on block "FBENSTR".
    /// </summary>
    internal class DigitizerFullBendingStrainMeasurement : DigitizerStrainMeasurement, IDigiFullBendingStrainMeasurement
    {
        public DigitizerFullBendingStrainMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "FBENSTR")
        {
            this._owner = oChannel;
        }

        override public enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eFBendingStrain; }
        }
    }

    /// <summary>
    /// Half-Poisson strain on block "HPOISSTR", which adds the inherited Poisson ratio to the
    /// strain settings.
    /// </summary>
    internal class DigitizerHalfPoisonStrainMeasurement : DigitizerPoisonStrainMeasurement, IDigiHalfPoisonStrainMeasurement
    {
        public DigitizerHalfPoisonStrainMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "HPOISSTR")
        {
            this._owner = oChannel;
        }

        override public enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eHPoissonStrain; }
        }
    }

    /// <summary>
    /// Full-bending Poisson strain on block "FBENPOISSTR", with the same three settings as the
    /// half-Poisson variant.
    /// </summary>
    internal class DigitizerFullBendingPoisonStrainMeasurement : DigitizerPoisonStrainMeasurement, IDigiFullBendingPoisonStrainMeasurement
    {
        public DigitizerFullBendingPoisonStrainMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "FBENPOISSTR")
        {
            this._owner = oChannel;
        }

        override public enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eFBenPoissonStrain; }
        }
    }
}
