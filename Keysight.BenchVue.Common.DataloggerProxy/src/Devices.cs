/*
 * Defines the scan-channel measurement kinds for the datalogger proxy. Each leaf class passes a
 * fixed block name to its base constructor, stores its channel in _owner, and returns a constant
 * enumMeasurementType. Every setting property reads or writes through _PropertySetter, keyed by a
 * property name and _owner.ChannelNo. The intermediate classes (OhmMeasurement, Strain,
 * DirectStrain, BridgeStrain) take the block name from their caller and never assign _owner. Their
 * accessors therefore work only once a leaf constructor has set the channel.
 */
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    /// <summary>
    /// Adds no settings of its own; it only fixes the block name "DIOD" on top of ScanMeasurement
    /// and reports eDiode.
    /// </summary>
    internal class Diode : ScanMeasurement, IDiodeMeasurement
    {
        public Diode(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "DIOD")
        {
            // The base is given only the device and parent block, so the channel is attached here;
            // without it every inherited accessor would have no channel number to route by.
            _owner = oChannel;
        }

        /// <summary>
        /// Returns a constant, so the type tag follows the class and never a stored setting.
        /// </summary>
        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eDiode; }
        }
    }

    /// <summary>
    /// Extends ACMeasurement with block name "FREQ" and adds a per-channel aperture setting.
    /// </summary>
    internal class Frequency : ACMeasurement, IFreqMeasurement
    {
        //Initializes a new instance of the Frequency class.
        public Frequency(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "FREQ")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eFrequency; }
        }

        /// <summary>
        /// Stored under "Aperture" for this channel's number; Period uses the same property name
        /// under its own block name "PER".
        /// </summary>
        public double ApertureTime
        {
            get { return _PropertySetter.GetDoubleProperty("Aperture", _owner.ChannelNo); }
            set { _PropertySetter.SetDoubleProperty("Aperture", value, _owner.ChannelNo); }
        }
    }

    /// <summary>
    /// Same shape as Frequency: ACMeasurement base, block "PER", and an aperture setting.
    /// </summary>
    internal class Period : ACMeasurement, IPeriodtMeasurement
    {
        //Initializes a new instance of the Period class.
        public Period(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "PER")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.ePeriod; }
        }

        #region IPeriodtMeasurment Members

        public double ApertureTime
        {
            get { return _PropertySetter.GetDoubleProperty("Aperture", _owner.ChannelNo); }
            set { _PropertySetter.SetDoubleProperty("Aperture", value, _owner.ChannelNo); }
        }

        #endregion
    }

    /// <summary>
    /// Shared base for the two- and four-wire resistance classes, which differ only in block name
    /// and type tag.
    /// </summary>
    internal class OhmMeasurement : NPLCMeasurement, IOhmMeasurement
    {
        public OhmMeasurement(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }

        #region IOhmMeasurement Members

        /// <summary>
        /// Per-channel boolean inherited unchanged by both Ohms2wMeasurement and Ohms4wMeasurement.
        /// </summary>
        public bool OffsetCompensation
        {
            get { return _PropertySetter.GetBooleanProperty("OffsetCompensation", _owner.ChannelNo); }
            set { _PropertySetter.SetBooleanProperty("OffsetCompensation", value, _owner.ChannelNo); }
        }

        #endregion
    }

    /// <summary>
    /// Two-wire resistance, block "RES"; all settings come from OhmMeasurement and NPLCMeasurement.
    /// </summary>
    internal class Ohms2wMeasurement : OhmMeasurement, IOhms2wMeasurement
    {
        public Ohms2wMeasurement(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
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
    /// Four-wire resistance, block "FRES"; identical to the two-wire class apart from block and
    /// tag.
    /// </summary>
    internal class Ohms4wMeasurement : OhmMeasurement, IOhms4wMeasurement
    {
        public Ohms4wMeasurement(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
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
    /// Root of the strain classes; the gage factor defined here is inherited by both the direct and
    /// the bridge strain branches.
    /// </summary>
    internal class Strain : NPLCMeasurement, IStrainMeasurement
    {
        //Initializes a new instance of the Strain class.
        public Strain(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }

        #region IStrainMeasurement Members

        public double GageFactor
        {
            get { return _PropertySetter.GetDoubleProperty("GageFactor", _owner.ChannelNo); }
            set { _PropertySetter.SetDoubleProperty("GageFactor", value, _owner.ChannelNo); }
        }

        #endregion
    }

    /// <summary>
    /// Adds the gage resistance to Strain; TWDirectStrain and FDirectStrain supply the block name
    /// and channel.
    /// </summary>
    internal class DirectStrain : Strain, IDirectStrainMeasurement
    {
        //Initializes a new instance of the DirectStrain class.
        public DirectStrain(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }

        public double GageOhm
        {
            get { return _PropertySetter.GetDoubleProperty("GageOhm", _owner.ChannelNo); }
            set { _PropertySetter.SetDoubleProperty("GageOhm", value, _owner.ChannelNo); }
        }
    }

    /// <summary>
    /// Leaf using block "DSTR" and tag eDirectStrain.
    /// </summary>
    internal class TWDirectStrain : DirectStrain, ITWDirectStrainMeasurement
    {
        //Initializes a new instance of the TWDirectStrain class.
        public TWDirectStrain(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "DSTR")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eDirectStrain; }
        }
    }

    /// <summary>
    /// Leaf using block "FDSTR" and tag eFDirectStrain; otherwise the same as TWDirectStrain.
    /// </summary>
    internal class FDirectStrain : DirectStrain, IFDirectStrainMeasurement
    {
        //Initializes a new instance of the FDirectStrain class.
        public FDirectStrain(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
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
    /// Adds excitation settings to Strain; the two bending-strain leaves set the block name and
    /// channel.
    /// </summary>
    internal class BridgeStrain : Strain, IBridgeStrainMeasurement
    {
        //Initializes a new instance of the BridgeStrain class.
        public BridgeStrain(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }

        #region IBridgeStrainMeasurement Members

        public enumStrainExcitationType ExcitationType
        {
            // Passes the enum Type so the stored value can be converted back, then casts it to
            // enumStrainExcitationType.
            get { return (enumStrainExcitationType)_PropertySetter.GetEnumProperty("ExcitationType", typeof(enumStrainExcitationType), _owner.ChannelNo); }
            // Unlike the double setters, this call passes two extra boolean flags, the same pair
            // the digitizer enum and string setters use.
            set { _PropertySetter.SetEnumProperty("ExcitationType", value, _owner.ChannelNo, false, true); }
        }

        public double ExcitationVoltage
        {
            // The property key is "ExcitationVolt", not the property's own name.
            get { return _PropertySetter.GetDoubleProperty("ExcitationVolt", _owner.ChannelNo); }
            set { _PropertySetter.SetDoubleProperty("ExcitationVolt", value, _owner.ChannelNo); }
        }
        #endregion
    }

    /// <summary>
    /// Leaf with block "FBENSTR" and tag eFBendingStrain; all settings come from BridgeStrain and
    /// Strain.
    /// </summary>
    internal class FBendingStrain : BridgeStrain, IFBendingStrainMeasurement
    {
        public FBendingStrain(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "FBENSTR")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eFBendingStrain; }
        }
    }

    /// <summary>
    /// Leaf with block "HBENSTR" and tag eHBendingStrain; it differs from FBendingStrain only in
    /// these two values.
    /// </summary>
    internal class HBendingStrain : BridgeStrain, IHBendingStrainMeasurement
    {
        public HBendingStrain(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "HBENSTR")
        {
            _owner = oChannel;
        }

        public override enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eHBendingStrain; }
        }
    }
}
