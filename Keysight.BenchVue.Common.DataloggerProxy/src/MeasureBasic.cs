/*
 * Defines the scan-channel measurement kinds, each built from an `IScanChannelSettings` channel, a
 * device and a parent setting block. Each concrete constructor hands a fixed block name to its
 * base and then stores the channel as `_owner`, and each property accessor reads
 * `_owner.ChannelNo`. The base class decides the family: `BasicMeasurement`, `ScanMeasurement`,
 * `ACMeasurement` or `NPLCMeasurement` for analog functions, and `DigitalMeasurement` for 8-bit
 * I/O, DAC output and read-back, and totalizing. Every property goes through `_PropertySetter`,
 * keyed by a setting name and the channel number.
 */
namespace Keysight.BenchVue.Common.DataloggerProxy
{
    using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
    using Keysight.BenchVue.Common.TypeSystem.DAQ;

    internal class BuiltInComputed : BasicMeasurement, IBuiltInComputed
    {
        /// <summary>
        /// Unlike the others, the block name here is a descriptive label rather than a short
        /// function code.
        /// </summary>
        public BuiltInComputed(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "DAQ970A Computed Channels")
        {
            this._owner = oChannel;
        }

        override public enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eBuiltInComputed; }
        }
    }

    internal class Capacitance : ScanMeasurement, ICapacitanceMeasurement
    {
        public Capacitance(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "CAP")
        {
            this._owner = oChannel;
        }
        override public enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eCapacitance; }
        }
    }

    internal class ACCurrent : ACMeasurement, IACCurrentMeasurement
    {
        public ACCurrent(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "CURR:AC")
        {
            this._owner = oChannel;
        }
        override public enumMeasurementType MeasurementType
        {
            get { return enumMeasurementType.eACCurrent; }
        }
    }

    internal class DCCurrent : NPLCMeasurement, IDCCurrentMeasurement
    {
        public DCCurrent(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "CURR")
        {
            this._owner = oChannel;
        }

		override public enumMeasurementType MeasurementType
		{
			get { return enumMeasurementType.eDCCurrent; }

		}
    }

    /// <summary>
    /// Adds no members and sets no `_owner`; it only groups the digital, DAC and totalize classes
    /// under `IDigitalMeasurement`.
    /// </summary>
    internal class DigitalMeasurement : BasicMeasurement,  IDigitalMeasurement
    {
        public DigitalMeasurement(Device IoObject, SettingBlock parentBlock, string strBlockName) : base(IoObject, parentBlock, strBlockName)
        {
        }       
    }

    internal class DigitalRead8Bit : DigitalMeasurement, IDigitalRead8Bit
    {
        public DigitalRead8Bit(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "Read8Bit")
        {
            this._owner = oChannel;
        }

        public string ReadDigitalData
        {
            // Reading this property is not free of side effects, because it first sets
            // `IsAppChangeTheConfig` on the device.
            get 
            {
                m_IoObject.IsAppChangeTheConfig = true;
                // Reads "DigiOutputData" as a string, the same key that `DigitalWrite8Bit` reads
                // and writes as a `uint`.
                return this._PropertySetter.GetStringProperty("DigiOutputData", "", this._owner.ChannelNo);
            }
        }

		override public enumMeasurementType MeasurementType
		{
			get { return enumMeasurementType.eRead8Bit; }
		}
    }

    internal class DigitalWrite8Bit : DigitalMeasurement, IDigitalWrite8Bit
    {
        public DigitalWrite8Bit(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "Write8Bit")
        {
            this._owner = oChannel;
        }

		override public enumMeasurementType MeasurementType
		{
			get { return enumMeasurementType.eWrite8Bit; }
		}

        /// <summary>
        /// Uses the same "DACVoltage" key and per-channel access as `DACWriteVolt.DACVoltage`.
        /// </summary>
        public double DACVoltage
        {
            get { return this._PropertySetter.GetDoubleProperty("DACVoltage", this._owner.ChannelNo); }
            set { this._PropertySetter.SetDoubleProperty("DACVoltage", value, this._owner.ChannelNo); }
        }

        /// <summary>
        /// Writing a value stores it under the channel's "DigiOutputData" setting as an unsigned
        /// integer.
        /// </summary>
        public uint DigitalOutputData
        {
            get { return this._PropertySetter.GetUIntProperty("DigiOutputData", this._owner.ChannelNo); }
            set { this._PropertySetter.SetUIntProperty("DigiOutputData", value, this._owner.ChannelNo); }
        }
    }
    /// <summary>
    /// Has no interface of its own and leaves `_owner` unset; the DAC write classes assign it and
    /// expose the lock through this base.
    /// </summary>
    internal class DACFunctionLock : DigitalMeasurement
    {
        public DACFunctionLock(Device IoObject, SettingBlock parentBlock, string strBlockName) : base(IoObject, parentBlock, strBlockName)
        {
        }
        public string FunctionLock
        {
            get { return (this._PropertySetter.GetStringProperty("FunctionLock", "", this._owner.ChannelNo)); }
            // Passes the flag pair false, true to the setter, the same pair the `EdgeToCount`
            // setter uses.
            set { this._PropertySetter.SetStringProperty("FunctionLock", value, this._owner.ChannelNo, false, true); }
        }
    }

    internal class DACWriteVolt : DACFunctionLock, IDACWriteVolt
    {
        public DACWriteVolt(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "DACWriteVolt")
        {
            this._owner = oChannel;
        }

		override public enumMeasurementType MeasurementType
		{
			get { return enumMeasurementType.eDACWriteVolt; }

		}

        /// <summary>
        /// A per-channel double under "DACVoltage", read back through the same key it writes.
        /// </summary>
        public double DACVoltage
        {
            get { return this._PropertySetter.GetDoubleProperty("DACVoltage", this._owner.ChannelNo); }
            set { this._PropertySetter.SetDoubleProperty("DACVoltage", value, this._owner.ChannelNo); }
        }
    }

    internal class DACWriteCurr : DACFunctionLock, IDACWriteCurr
    {
        public DACWriteCurr(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "DACWriteCurr")
        {
            this._owner = oChannel;
        }

		override public enumMeasurementType MeasurementType
		{
			get { return enumMeasurementType.eDACWriteCurr; }

		}

        /// <summary>
        /// A per-channel double under "DACCurrent"; the current and voltage write classes differ
        /// only in this property, the block name and the type.
        /// </summary>
        public double DACCurrent
        {
            get { return this._PropertySetter.GetDoubleProperty("DACCurrent", this._owner.ChannelNo); }
            set { this._PropertySetter.SetDoubleProperty("DACCurrent", value, this._owner.ChannelNo); }
        }
    }

    /// <summary>
    /// The read-back classes derive straight from `DigitalMeasurement`, so they have no
    /// `FunctionLock`.
    /// </summary>
    internal class DACReadCurr : DigitalMeasurement, IDACReadCurr
    {
        public DACReadCurr(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "DACReadCurr")
        {
            this._owner = oChannel;
        }

		override public enumMeasurementType MeasurementType
		{
			get { return enumMeasurementType.eDACReadCurr; }
		}
    }

    internal class DACReadVolt : DigitalMeasurement, IDACReadVolt
    {
        public DACReadVolt(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock) : base(IoObject, parentBlock, "DACReadVolt")
        {
            this._owner = oChannel;
        }

		override public enumMeasurementType MeasurementType
		{
			get { return enumMeasurementType.eDACReadVolt; }
		}
    }

    /// <summary>
    /// Shares the edge setting between the plain and reset totalize classes, which differ only in
    /// block name and reported type.
    /// </summary>
    internal class TotalizeBaseMeasurement : DigitalMeasurement, ITotalizeBaseMeasurement
    {
        public TotalizeBaseMeasurement(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {      
        }

        public enumTotalieSlopeType EdgeToCount
        {
            get
            {
                // `GetEnumProperty` is given the enum type and returns a value that is cast back
                // to `enumTotalieSlopeType`.
                return (enumTotalieSlopeType)this._PropertySetter.GetEnumProperty("TotalizeSlope", typeof(enumTotalieSlopeType), this._owner.ChannelNo);
            }
            set
            {
                // Stored under "TotalizeSlope" for this channel.
                this._PropertySetter.SetEnumProperty("TotalizeSlope", value, this._owner.ChannelNo, false, true);
            }
        }
    }

    /// <summary>
    /// Uses block "Totalize"; the reset variant below uses "TotalizeReset" but has the same edge
    /// setting.
    /// </summary>
    internal class TotalizeMeasurement : TotalizeBaseMeasurement,ITotalizeMeasurement
    {
        public TotalizeMeasurement(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "Totalize")
        {
            this._owner = oChannel;
        }

		override public enumMeasurementType MeasurementType
		{
			get { return enumMeasurementType.eTotalize; }
		}
    }

    internal class TotalizeResetMeasurement : TotalizeBaseMeasurement, ITotalizeResetMeasurement
    {
        public TotalizeResetMeasurement(IScanChannelSettings oChannel, Device IoObject, SettingBlock parentBlock)
            : base(IoObject, parentBlock, "TotalizeReset")
        {
            this._owner = oChannel;
        }

		override public enumMeasurementType MeasurementType
		{
			get { return enumMeasurementType.eTotalizeReset; }
		}
    }
}
