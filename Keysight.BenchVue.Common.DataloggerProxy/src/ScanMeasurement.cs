/*
 * Exposes per-channel measurement settings for scan channels as typed properties. Each getter and
 * setter forwards to the PropertySetter with a setting name and _owner.ChannelNo, so the channel
 * in use is whichever one the owner reports at call time. ScanMeasurement adds channel delay
 * settings, and ACMeasurement and NPLCMeasurement extend it with the low frequency limit and with
 * integration time. NPLCMeasurement also keeps a local aperture flag for devices whose aperture
 * mode is not read from the instrument.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    class ScanMeasurement : BasicMeasurement, IScanMeasurement
    {
        public ScanMeasurement(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {

        }

        #region IScanMeasurement Members
        public bool IsAutoChannelDelay
        {
            get
            {
                // Reads the AutoChannelDelay setting for the owner's current channel.
                return _PropertySetter.GetBooleanProperty("AutoChannelDelay", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetBooleanProperty("AutoChannelDelay", value, _owner.ChannelNo);
            }
        }

        public double DelayTime
        {
            get
            {
                return _PropertySetter.GetDoubleProperty("ChannelDelay", _owner.ChannelNo);
            }
            set
            {
                // Writes a fixed channel delay, separate from the automatic delay flag above.
                _PropertySetter.SetDoubleProperty("ChannelDelay", value, _owner.ChannelNo);
            }
        }
        #endregion
    }

    class ACMeasurement : ScanMeasurement, IACMeasurement
    {
        public ACMeasurement(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {
        }

        #region IACMeasurement Members

        public enumLowerFrequencyLimit LowFrequencyLimit
        {
            get
            {
                // The raw value from GetEnumProperty is cast to enumLowerFrequencyLimit using the
                // enum type passed in.
                return (enumLowerFrequencyLimit)(_PropertySetter.GetEnumProperty("LowFreqLimit", typeof(enumLowerFrequencyLimit), _owner.ChannelNo));
            }
            set
            {
                _PropertySetter.SetEnumProperty("LowFreqLimit", value, _owner.ChannelNo, false, true);
            }
        }

        #endregion
    }

    class NPLCMeasurement : ScanMeasurement, INPLCMeasurement
    {
        /// <summary>
        /// Local record of aperture mode, which IsApertureModeEnabled returns on the 34970A and on
        /// simulated devices.
        /// </summary>
        bool IsNplCustomEnabled;
        public NPLCMeasurement(Device IoObject, SettingBlock parentBlock, string strBlockName)
            : base(IoObject, parentBlock, strBlockName)
        {

        }

        #region INPLCMeasurement Members

        public double NPLC
        {
            get
            {
                return _PropertySetter.GetDoubleProperty("NPLC", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetDoubleProperty("NPLC", value, _owner.ChannelNo);
                // Setting NPLC marks aperture mode off in the local flag, and setting ApertureTime
                // marks it on.
                IsNplCustomEnabled = false;
            }
        }

        public double ApertureTime
        {
            get
            {
                return _PropertySetter.GetDoubleProperty("Aperture", _owner.ChannelNo);
            }
            set
            {
                _PropertySetter.SetDoubleProperty("Aperture", value, _owner.ChannelNo);
                IsNplCustomEnabled = true;
            }
        }

        public bool IsApertureModeEnabled
        {
            get
            {
                // These devices answer from the local flag. Other models query the ApertureMode
                // setting from the instrument.
                if(m_IoObject.ModelNo == "34970A" || m_IoObject.IsSimulated)
                {
                    return IsNplCustomEnabled;
                }
                else
                {
                    return _PropertySetter.GetBooleanProperty("ApertureMode", _owner.ChannelNo);
                }
            }
            set
            {
                // The local flag follows the device, so the 34970A and simulation read back this
                // value.
                _PropertySetter.SetBooleanProperty("ApertureMode", value, _owner.ChannelNo);
                IsNplCustomEnabled = value;
            }
        }
        #endregion NPLC
    }
}
