/*
 * Defines the digitizer-channel measurement kinds, in the same pattern as the scan classes but
 * owned by an IDigiChannelSettings. A leaf constructor fixes a block name for the base and assigns
 * _owner. Each property forwards to _PropertySetter with a property name and _owner.ChannelNo.
 * DigitizerDirect2Wire, DigitizerTempRTD2WireMeasurement and DigitizerTempTherm2WireMeasurement
 * also offer a constructor that takes the block name and leaves _owner unset, so a subclass can
 * reuse their settings under its own block. The temperature classes share the Unit setting through
 * DigitizerTempMeasurement.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    /// <summary>
    /// Adds no settings; it inherits everything from DigitizerPoisonStrainMeasurement and only
    /// fixes block "FPOISSTR" and tag eFPoissonStrain.
    /// </summary>
    internal class DigitizerFullPoisonStrainMeasurement : DigitizerPoisonStrainMeasurement, IDigiFullPoisonStrainMeasurement
    {
        public DigitizerFullPoisonStrainMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "FPOISSTR")
        {
            // The owner must be set before any property is read, because every getter and setter
            // takes the channel number from it.
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eFPoissonStrain; }
        }
    }     

    /// <summary>
    /// Holds both gage settings; it serves as a leaf itself and as the base of
    /// DigitizerDirect4Wire.
    /// </summary>
    internal class DigitizerDirect2Wire : DigitalSignalBaseMeasurement, IDigiDirectStrain2Wire
    {
        /// <summary>
        /// Used when this class is the leaf: fixes block "DSTR" and attaches the channel.
        /// </summary>
        public DigitizerDirect2Wire(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "DSTR")
        {
            _owner = oChannel;
        }

        /// <summary>
        /// Lets a subclass pick the block name; _owner stays unassigned here, so the subclass
        /// constructor has to set it, as DigitizerDirect4Wire does.
        /// </summary>
        public DigitizerDirect2Wire(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eDirectStrain; }
        }

        #region IDigiDirectStrain2Wire Members

        /// <summary>
        /// Same property keys as the scan-side Strain and DirectStrain classes, routed by this
        /// digitizer channel's number.
        /// </summary>
        public double GageFactor
        {
            get { return _PropertySetter.GetDoubleProperty("GageFactor", _owner.ChannelNo); }
            set { _PropertySetter.SetDoubleProperty("GageFactor", value, _owner.ChannelNo); }
        }

        public double GageOhm
        {
            get { return _PropertySetter.GetDoubleProperty("GageOhm", _owner.ChannelNo); }
            set { _PropertySetter.SetDoubleProperty("GageOhm", value, _owner.ChannelNo); }
        }

        #endregion
    }

    /// <summary>
    /// Inherits GageFactor and GageOhm unchanged; only the block name "FDSTR" and the tag differ.
    /// </summary>
    internal class DigitizerDirect4Wire : DigitizerDirect2Wire, IDigiDirectStrain4Wire
    {
        public DigitizerDirect4Wire(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "FDSTR")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eFDirectStrain; }
        }
    }

    /// <summary>
    /// Two-wire resistance on a digitizer channel, block "RES"; unlike the scan-side class it
    /// defines no offset-compensation setting.
    /// </summary>
    internal class DigitizerOhm2WireMeasurement : DigitalSignalBaseMeasurement, IDigiOhm2WireMeasurment
    {
        public DigitizerOhm2WireMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "RES")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eOhms2W; }
        }
    }

    /// <summary>
    /// Four-wire counterpart with block "FRES"; no settings beyond the base's.
    /// </summary>
    internal class DigitizerOhm4WireMeasurement : DigitalSignalBaseMeasurement, IDigiOhm4WireMeasurment
    {
        public DigitizerOhm4WireMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "FRES")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eOhms4W; }
        }
    }

    /// <summary>
    /// Shared base for every temperature kind here; its constructor takes the block name and does
    /// not assign _owner.
    /// </summary>
    internal class DigitizerTempMeasurement : DigitalSignalBaseMeasurement, IDigiTempMeasurement
    {
        public DigitizerTempMeasurement(Device IoObject, SettingBlock parentBlock, string BlockName)
            : base(IoObject, parentBlock, BlockName)
        {
        }

        public string Unit
        {
            // Stored under the key "Units"; read as a string with a default argument.
            get { return _PropertySetter.GetStringProperty("Units", "", _owner.ChannelNo); }
            // Passes the same two boolean flags as the enum setters, unlike the double setters.
            set { _PropertySetter.SetStringProperty("Units", value, _owner.ChannelNo, false, true); }
        }
    }

    /// <summary>
    /// Serves as a leaf with block "TEMP2WRTD" and as the base of the four-wire RTD class.
    /// </summary>
    internal class DigitizerTempRTD2WireMeasurement : DigitizerTempMeasurement, IDigiTempRTD2WireMeasurment
    {
        public DigitizerTempRTD2WireMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "TEMP2WRTD")
        {
            _owner = oChannel;
        }

        /// <summary>
        /// For subclasses that supply their own block; the caller must assign _owner.
        /// </summary>
        public DigitizerTempRTD2WireMeasurement(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eTemp2WRTD; }
        }

        public double R0Value
        {
            // The property key is "ROValue" as written, which differs from the property name
            // R0Value.
            get { return _PropertySetter.GetDoubleProperty("ROValue", _owner.ChannelNo); }
            set { _PropertySetter.SetDoubleProperty("ROValue", value, _owner.ChannelNo); }
        }
    }

    /// <summary>
    /// Inherits R0Value and Unit; only the block "TEMP4WRTD" and the tag change.
    /// </summary>
    internal class DigitizerTempRTD4WireMeasurement : DigitizerTempRTD2WireMeasurement, IDigiTempRTD4WireMeasurment
    {
        public DigitizerTempRTD4WireMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "TEMP4WRTD")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eTemp4WRTD; }
        }
    }

    /// <summary>
    /// Serves as a leaf with block "TEMPTHERM" and as the base of the four-wire thermistor class.
    /// </summary>
    internal class DigitizerTempTherm2WireMeasurement : DigitizerTempMeasurement, IDigiTempThermistor2WireMeasurment
    {
        public DigitizerTempTherm2WireMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "TEMPTHERM")
        {
            _owner = oChannel;
        }

        /// <summary>
        /// Used by DigitizerTempTherm4WireMeasurement, which then sets _owner itself.
        /// </summary>
        public DigitizerTempTherm2WireMeasurement(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eTempTherm; }
        }

        #region IDigiTempThermistor2WireMeasurment Members

        public enumTempThermSubType TempThermSubType
        {
            // Converts the stored value with the enum Type, then casts it to enumTempThermSubType.
            get { return (enumTempThermSubType)_PropertySetter.GetEnumProperty("TempThermSubType", typeof (enumTempThermSubType), _owner.ChannelNo); }
            set { _PropertySetter.SetEnumProperty("TempThermSubType", value, _owner.ChannelNo, false, true); }
        }

        #endregion
    }

    /// <summary>
    /// Inherits the subtype and Unit settings; only the block "TEMP4WTHERM" and the tag change.
    /// </summary>
    internal class DigitizerTempTherm4WireMeasurement : DigitizerTempTherm2WireMeasurement, IDigiTempThermistor4WireMeasurment
    {
        public DigitizerTempTherm4WireMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "TEMP4WTHERM")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eTemp4WTherm; }
        }
    }

    /// <summary>
    /// Uses block "TEMP" and tag eTemp, and adds a subtype on top of Unit.
    /// </summary>
    internal class DigitizerTempCoupleMeasurement : DigitizerTempMeasurement, IDigiTempCoupleMeasurment
    {
        public DigitizerTempCoupleMeasurement(IDigiChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "TEMP")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eTemp; }
        }

        public enumTemparatureSubType TemparatureSubType
        {
            // The property key "TemperatureSubType" is spelled differently from the property name;
            // the Type argument is used to convert the stored value before the cast.
            get { return (enumTemparatureSubType)_PropertySetter.GetEnumProperty("TemperatureSubType", typeof(enumTemparatureSubType), _owner.ChannelNo); }
            set { _PropertySetter.SetEnumProperty("TemperatureSubType", value, _owner.ChannelNo, false, true); }
        }
    }
}
