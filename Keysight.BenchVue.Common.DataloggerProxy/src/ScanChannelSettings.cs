/*
 * Models one scan channel of an instrument module and keeps four things in step: its measurement
 * function, the measurement object built for that function, the functions its setting block
 * offers, and its scale and alarm settings. Init builds these from the setting block, but only
 * when the module reports IsInternalDMM. The MeasurementType setter writes the function to the
 * instrument through the property setter and sends any digital or temperature sub-setting. It then
 * rebuilds the measurement object. The getter reverses this: it reads the stored function back and
 * refines digital and temperature variants from those same sub-settings. Coupling to a partner
 * channel is worked out from that partner's current measurement type.
 */
namespace Keysight.BenchVue.Common.DataloggerProxy
{
    using GenericProxy.XMLProxy;
    using Keysight.BenchVue.Common;
    using Keysight.BenchVue.Common.TypeSystem;
    using Keysight.BenchVue.Common.TypeSystem.DAQ;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Adds per-channel state on top of ChannelSettings. _module, m_IoObject, _SettingBlock,
    /// _PropertySetter and _nChannelID come from the base and are used by every method here.
    /// </summary>
    internal class ScanChannelSettings : ChannelSettings, IScanChannelSettings, IChannelSettings, IBasicSettings
    {
        /// <summary>
        /// The current measurement object. SetMeasurmentBlock replaces it as a whole, and it stays
        /// null until a type with a matching case has been set.
        /// </summary>
        private BasicMeasurement _baiscMeaurement;
        private ScaleSettings _scaleSetting;
        private AlarmSettings _alarmSettings;
        /// <summary>
        /// Null until AddSuportedFunctions runs, which Init does only for IsInternalDMM modules
        /// with a setting block.
        /// </summary>
        private List<enumMeasurementType> _suportedFunctions;
        /// <summary>
        /// Partner channel id stored by IsCoupled, or -1 for none.
        /// </summary>
        private int _nCoupledChannelNo;
        
        public int CoupledChannelNo
        {
            get{
                // Re-runs IsCoupled so the value follows the partner's current measurement type,
                // which means reading this property can change the field.
                IsCoupled();
                return _nCoupledChannelNo;
            }
        }
        //Only fot SimuMode
        private bool isRead8Bit = true;

        public ScanChannelSettings(IModuleSettings module, Device IoObject, SettingBlock oParentBlock, string ChannelName) : base(module, IoObject, oParentBlock, ChannelName)
        {
            // -1 matches the no-partner value that IsCoupled uses.
            _nCoupledChannelNo = -1; 
        }

        /// <summary>
        /// Always returns 0. With a null setting block it returns at once, so Measurement, Scale,
        /// AlarmSettings and SupportedFunctions all stay null, as they do for modules without
        /// IsInternalDMM.
        /// </summary>
        public virtual int Init()
        {
            int nRetrun = 0;
            if(_SettingBlock == null)
            {
                return nRetrun;
            }
         
            if (_module.IsInternalDMM)
            {

                // A coupled channel gets no measurement object here, so its Measurement keeps
                // whatever it held before, which is null on the first Init.
                if (!IsCoupled())
                {
                    //Measurement
                    SetMeasurmentBlock(MeasurementType);
                }                 
            
                //AddSuportedFunctions
                AddSuportedFunctions();

                //Init
                initScaleAlarm();
            }

            return nRetrun;
        }      
   
        /// <summary>
        /// Each settings object is created only when the setting block holds the named sub-block,
        /// so Scale or AlarmSettings can stay null.
        /// </summary>
        protected void initScaleAlarm()
        {
            //Scale
            if (_SettingBlock.GetSettingBlock("Scale") != null)
            {
                _scaleSetting = new ScaleSettings(this, m_IoObject, _SettingBlock);
            }          

            //Alarm
            if (_SettingBlock.GetSettingBlock("Alarm") != null)
            {
                // The alarm class is chosen by an exact module-name match. That one name gets
                // AlarmSettingsDigital34980A, and every other module gets AlarmSettings.
                if (_module.ModuleName == "34952A")
                {
                    _alarmSettings = new AlarmSettingsDigital34980A(this, m_IoObject, _SettingBlock);
                }
                else
                {
                    _alarmSettings = new AlarmSettings(this, m_IoObject, _SettingBlock);
                }
            }
        }

        /// <summary>
        /// Asks DAQUtility for a partner channel id and passes whether the owner's instrument name
        /// equals a fixed string. A result of -1 means no partner, and that branch returns without
        /// writing _nCoupledChannelNo.
        /// </summary>
        private bool IsCoupled()
        {
            int nCouplNo = DAQUtility.GetCoupledChannelId(_module.Owner.InstrumentName.Equals("34980A"), _module.ModuleName, _module.MaxChannel, ChannelNo, false);

            if(nCouplNo == -1)
            {
                return false;
            }

            // The partner's index in _module.Channels is id % 100 - 1, so id 112 gives 12 - 1 =
            // 11. That partner's Measurement must be non-null, because its MeasurementType is read
            // directly.
            enumMeasurementType eType = ((IScanChannelSettings)_module.Channels[nCouplNo % 100 - 1]).Measurement.MeasurementType;
            // The channel counts as coupled only while its partner measures one of these four
            // types. Any other partner type clears the stored id back to -1.
            if (eType == enumMeasurementType.eFDirectStrain ||
                eType == enumMeasurementType.eOhms4W ||
                eType == enumMeasurementType.eTemp4WTherm ||
                eType == enumMeasurementType.eTemp4WRTD
                )
            {
                _nCoupledChannelNo = nCouplNo;
                return true;
            }
            else
            {
                _nCoupledChannelNo = -1;
                return false;
            }
        }

        public List<enumMeasurementType> SupportedFunctions
        {
            get
            {
                // Null until AddSuportedFunctions has run.
                return _suportedFunctions;
            }
        }

        public IBasicMeasurement Measurement
        {
            get
            {
                // Can be null, and can still hold the previous object after a type with no case in
                // SetMeasurmentBlock.
                return _baiscMeaurement;
            }
        }

        public IScaleSettings Scale
        {
            get
            {
                return _scaleSetting;
            }
        }

        public IAlarmSettings AlarmSettings
        {
            get
            {
                return _alarmSettings;
            }
        }

        public enumMeasurementType MeasurementType
        {
            get
            {
                // An inactive module reports eNONE without querying the instrument.
                if (_module.ModuleType == enumModuleType.eInactive)
                {
                    return enumMeasurementType.eNONE;
                }
                
                // The stored Function alone does not tell digital or temperature variants apart,
                // so they are refined below from their own properties. For example, a totalize
                // Function together with TotalizeType eReset yields eTotalizeReset.
                enumMeasurementType eType = (enumMeasurementType)_PropertySetter.GetEnumProperty("Function", typeof(enumMeasurementType), _nChannelID);
                if (DAQUtility.IsDigitalFunction(eType))
                {
                    eType = GetDigitalFunction(eType);
                } else if (DAQUtility.IsTempFunction(eType))
                {
                    eType = GetProbeFunction(eType);
                }

                return eType;
            }
            set
            {
                try
                {
                    // Function is written directly unless the device IsBlancaModel, or is
                    // Is34980Model with a digital value. In those cases temperature, digital and
                    // eBuiltInComputed values are not written as Function, so only the
                    // sub-settings below reach the instrument. Any other value is still written.
                    if (!(m_IoObject.IsBlancaModel || (m_IoObject.Is34980Model && DAQUtility.IsDigitalFunction(value))))
                    {
                        _PropertySetter.SetEnumProperty("Function", value, _nChannelID, true, true);
                    }
                    else
                    {
                        if (!DAQUtility.IsTempFunction(value) && !DAQUtility.IsDigitalFunction(value) && value != enumMeasurementType.eBuiltInComputed)
                        {
                            _PropertySetter.SetEnumProperty("Function", value, _nChannelID, true, true);
                        }                            
                    }

                    // Sub-settings are sent after Function. They set TotalizeType, DACWriteType,
                    // TempProbe or the digital direction, which the getter later reads back to
                    // recover the exact variant.
                    if (DAQUtility.IsDigitalFunction(value))
                    {
                        SetDigitalMeasurement(value);
                    }
                    else if (DAQUtility.IsTempFunction(value))
                    {
                        SetTempMeasurement(value);
                    }

                    // The object is rebuilt last, so while SetDigitalMeasurement runs, Measurement
                    // still holds the previous object.
                    SetMeasurmentBlock(value);
                }
                catch (BenchVueException ex)
                {
                    // For error code -221 the measurement object is still rebuilt and the message
                    // is only logged, so the caller sees no exception. Any other code is rethrown
                    // unchanged.
                    if(ex.ErrorCode == -221)
                    {
                        SetMeasurmentBlock(value);                        
                        BenchVueLogger.Instance.LogError(ex.Message);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the sub-setting that separates each digital variant, and GetDigitalFunction reads
        /// the same properties back. eDACReadVolt, eDACReadCurr and any non-digital type have no
        /// case and send nothing.
        /// </summary>
        private void SetDigitalMeasurement(enumMeasurementType measType)
        {
            switch (measType)
            {
                case enumMeasurementType.eTotalize:
                    _PropertySetter.SetEnumProperty("TotalizeType", enumTotalizeType.eRead, _nChannelID, false, true);
                    break;
                case enumMeasurementType.eTotalizeReset:
                    _PropertySetter.SetEnumProperty("TotalizeType", enumTotalizeType.eReset, _nChannelID, false,true);
                    break;
                case enumMeasurementType.eDACWriteVolt:
                    _PropertySetter.SetEnumProperty("DACWriteType", enumDACWriteType.eDacWriteVolt, _nChannelID, false, true);
                    break;
                case enumMeasurementType.eDACWriteCurr:
                    _PropertySetter.SetEnumProperty("DACWriteType", enumDACWriteType.eDacWriteCurr, _nChannelID, false, true);
                    break;
                case enumMeasurementType.eRead8Bit:
                    SetDigitalRead();
                    break;
                case enumMeasurementType.eWrite8Bit:
                    SetDigitalWrite();
                    break;
            }
        }

        private void SetDigitalRead()
        {
            // In simulation the read or write choice is kept in isRead8Bit, because
            // GetDigitalFunction ignores DIGType on a simulated device.
            if (m_IoObject.IsSimulated)
            {
                isRead8Bit = true;
            }

            // On Is34980Model the channel's digital direction is set to input first. Every model
            // then gets a byte data query on the channel.
            if(m_IoObject.Is34980Model)
            {
                m_IoObject.Command(string.Format("CONF:DIG:DIR INP,(@{0})", _nChannelID), true);
            }

            m_IoObject.Query(string.Format("DIG:DATA:BYTE? (@{0})", _nChannelID));
        }

        private void SetDigitalWrite()
        {
            if (m_IoObject.IsSimulated)
            {
                isRead8Bit = false;
            }

            // Sources an all-ones value sized by the port width. Because the setter rebuilds
            // Measurement only after this call, d is non-null only if the channel was already a
            // Digital34980Write. Otherwise 255 is used.
            if (m_IoObject.Is34980Model)
            {
                Digital34980Write d = Measurement as Digital34980Write;
                int bitWidth = 8;
                uint value = 255;
                if (d!=null)
                {
                    bitWidth = (int)d.PortWidth;
                    // Sets bitWidth * 8 bits to one. For example, PortWidth 2 gives 2^16 - 1 =
                    // 65535, and PortWidth 1 gives 255.
                    value = (uint)(Math.Pow(2, bitWidth * 8) - 1);
                }
                m_IoObject.Command(string.Format("SOUR:DIG:DATA {0},(@{1})", value, _nChannelID), true);
            }
            else
            {
                // Models other than Is34980Model always source the byte value 255.
                m_IoObject.Command(string.Format("SOUR:DIG:DATA:BYTE 255,(@{0})", _nChannelID), true);
            }
              
        }

        /// <summary>
        /// Writes the TempProbe value for each temperature type, and GetProbeFunction maps those
        /// values back. eTemp writes eTC, and types that are not listed write nothing.
        /// </summary>
        private void SetTempMeasurement(enumMeasurementType measType)
        {
            switch (measType)
            {
                case enumMeasurementType.eTemp:
                    _PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.eTC, _nChannelID, false, true);
                    break;
                case enumMeasurementType.eTempTherm:
                    _PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.eTHER, _nChannelID, false, true);
                    break;
                case enumMeasurementType.eTemp4WTherm:
                    _PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.eFTHER, _nChannelID, false, true);
                    break;
                case enumMeasurementType.eTemp2WRTD:
                    _PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.eRTD, _nChannelID, false, true);
                    break;
                case enumMeasurementType.eTemp4WRTD:
                    _PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.eFRTD, _nChannelID, false, true);
                    break;

            }
        }

        /// <summary>
        /// Replaces Measurement with a new object for the given type, each built on this channel,
        /// the device and the setting block. A type with no case, such as eNONE, leaves the
        /// previous object in place.
        /// </summary>
        internal void SetMeasurmentBlock(enumMeasurementType eMeasType)
        {
            switch (eMeasType)
            {
                case enumMeasurementType.eACVolts:
                    {
                        _baiscMeaurement = new ACVoltage(this, m_IoObject, _SettingBlock);
                        break;
                    }

                case enumMeasurementType.eDCVolts:
                    {
                        _baiscMeaurement = new DCVoltage(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eDCCurrent:
                    {
                        _baiscMeaurement = new DCCurrent(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eACCurrent:
                    {
                        _baiscMeaurement = new ACCurrent(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eTemp:
                    {
                        _baiscMeaurement = new Temparature(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eTempTherm:
                    {
                        _baiscMeaurement = new Temp2WTherm(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eTemp4WTherm:
                    {
                        _baiscMeaurement = new Temp4WTherm(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eTemp2WRTD:
                    {
                        _baiscMeaurement = new Temp2WRTD(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eTemp4WRTD:
                    {
                        _baiscMeaurement = new Temp4WRTD(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eDirectStrain:
                    {
                        _baiscMeaurement = new TWDirectStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eFDirectStrain:
                    {
                        _baiscMeaurement = new FDirectStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eQBendingStrain:
                    {
                        _baiscMeaurement = new QBendingStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eHBendingStrain:
                    {
                        _baiscMeaurement = new HBendingStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eHPoissonStrain:
                    {
                        _baiscMeaurement = new HPoissonStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eFPoissonStrain:
                    {
                        _baiscMeaurement = new FPoissonStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eFBendingStrain:
                    {
                        _baiscMeaurement = new FBendingStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eFBenPoissonStrain:
                    {
                        _baiscMeaurement = new FBenPoissonStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eFrequency:
                    {
                        _baiscMeaurement = new Frequency(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.ePeriod:
                    {
                        _baiscMeaurement = new Period(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eOhms2W:
                    {
                        _baiscMeaurement = new Ohms2wMeasurement(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eOhms4W:
                    {
                        _baiscMeaurement = new Ohms4wMeasurement(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eRead8Bit:
                    {
                        // Digital read and write objects depend on the owner's instrument name.
                        // One fixed name gets the Digital34980 classes, and every other name gets
                        // the 8-bit classes. SetDigitalWrite needs the Digital34980Write variant
                        // to find PortWidth.
                        if (_module.Owner.InstrumentName == "34980A")
                        {
                            _baiscMeaurement = new Digital34980Read(this, m_IoObject, _SettingBlock);
                        }
                        else
                        {
                            _baiscMeaurement = new DigitalRead8Bit(this, m_IoObject, _SettingBlock); 
                        }
                       
                        break;
                    }

                case enumMeasurementType.eWrite8Bit:
                    {
                        if (_module.Owner.InstrumentName == "34980A")
                        {
                            _baiscMeaurement = new Digital34980Write(this, m_IoObject, _SettingBlock);
                        }
                        else
                        {
                            _baiscMeaurement = new DigitalWrite8Bit(this, m_IoObject, _SettingBlock);
                        }
 
                        break;
                    }

                case enumMeasurementType.eTotalize:
                    {
                        _baiscMeaurement = new TotalizeMeasurement(this, m_IoObject, _SettingBlock);
                        break;
                    }

                case enumMeasurementType.eTotalizeReset:
                    {
                        _baiscMeaurement = new TotalizeResetMeasurement(this, m_IoObject, _SettingBlock);
                        break;
                    }

                case enumMeasurementType.eDACWriteVolt:
                    {
                        _baiscMeaurement = new DACWriteVolt(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eDACWriteCurr:
                    {
                        _baiscMeaurement = new DACWriteCurr(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eDACReadVolt:
                    {
                        _baiscMeaurement = new DACReadVolt(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eDACReadCurr:
                    {
                        _baiscMeaurement = new DACReadCurr(this, m_IoObject, _SettingBlock);
                        break;
                    }

                case enumMeasurementType.eCapacitance:
                    {
                        _baiscMeaurement = new Capacitance(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.eDiode:
                    {
                        _baiscMeaurement = new Diode(this, m_IoObject, _SettingBlock);
                        break;
                    }

                case enumMeasurementType.eBuiltInComputed:
                    {
                        _baiscMeaurement = new BuiltInComputed(this, m_IoObject, _SettingBlock);
                        break;
                    }
            }
        }

        internal void AddSuportedFunctions()
        {
            // Starts a new list on every call, so repeated Init calls do not duplicate entries.
            _suportedFunctions = new List<enumMeasurementType>();
            // A function is listed only when the setting block has a sub-block under its key. The
            // list order follows these checks, not the enum order.
            if (_SettingBlock.GetSettingBlock("VOLT") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eDCVolts);
            }
            if (_SettingBlock.GetSettingBlock("VOLT:AC") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eACVolts);
            }
            if (_SettingBlock.GetSettingBlock("CURR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eDCCurrent);
            }
            if (_SettingBlock.GetSettingBlock("CURR:AC") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eACCurrent);
            }
            if (_SettingBlock.GetSettingBlock("PER") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.ePeriod);
            }
            if (_SettingBlock.GetSettingBlock("FREQ") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eFrequency);
            }
            if (_SettingBlock.GetSettingBlock("RES") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eOhms2W);
            }
            if (_SettingBlock.GetSettingBlock("FRES") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eOhms4W);
            }
            if (_SettingBlock.GetSettingBlock("TEMP") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eTemp);
            }
            if (_SettingBlock.GetSettingBlock("TEMP2WRTD") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eTemp2WRTD);
            }
            if (_SettingBlock.GetSettingBlock("TEMP4WRTD") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eTemp4WRTD);
            }
            if (_SettingBlock.GetSettingBlock("TEMPTHERM") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eTempTherm);
            }
            if (_SettingBlock.GetSettingBlock("TEMP4WTHERM") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eTemp4WTherm);
            }
            if (_SettingBlock.GetSettingBlock("Read8Bit") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eRead8Bit);
            }
            if (_SettingBlock.GetSettingBlock("Write8Bit") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eWrite8Bit);
            }
            if (_SettingBlock.GetSettingBlock("Totalize") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eTotalize);
            }
            if (_SettingBlock.GetSettingBlock("TotalizeReset") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eTotalizeReset);
            }
            if (_SettingBlock.GetSettingBlock("DACWriteVolt") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eDACWriteVolt);
            }
            if (_SettingBlock.GetSettingBlock("DACWriteCurr") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eDACWriteCurr);
            }
            if (_SettingBlock.GetSettingBlock("DACReadVolt") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eDACReadVolt);
            }
            if (_SettingBlock.GetSettingBlock("DACReadCurr") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eDACReadCurr);
            }            
            if (_SettingBlock.GetSettingBlock("CAP") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eCapacitance);
            }
            if (_SettingBlock.GetSettingBlock("DIOD") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eDiode);
            }
            if (_SettingBlock.GetSettingBlock("DSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eDirectStrain);
            }
            if (_SettingBlock.GetSettingBlock("FDSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eFDirectStrain);
            }
            if (_SettingBlock.GetSettingBlock("QBENSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eQBendingStrain);
            }
            if (_SettingBlock.GetSettingBlock("HBENSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eHBendingStrain);
            }
            if (_SettingBlock.GetSettingBlock("HPOISSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eHPoissonStrain);
            }
            if (_SettingBlock.GetSettingBlock("FBENSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eFBendingStrain);
            }
            if (_SettingBlock.GetSettingBlock("FPOISSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eFPoissonStrain);
            }
            if (_SettingBlock.GetSettingBlock("FBENPOISSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eFBenPoissonStrain);
            }
            // The computed-channel entry is keyed by a longer descriptive block name rather than a
            // short code.
            if (_SettingBlock.GetSettingBlock("DAQ970A Computed Channels") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.eBuiltInComputed);
            }
        }

        /// <summary>
        /// Turns a digital Function read from the instrument into its exact variant by reading the
        /// sub-property the setter wrote. Any value without a case is returned unchanged.
        /// </summary>
        private enumMeasurementType GetDigitalFunction(enumMeasurementType eType)
        {
            enumMeasurementType type = eType;

            switch (eType)
            {
                case enumMeasurementType.eWrite8Bit:
                case enumMeasurementType.eRead8Bit:
                    {
                        // DIGType is read on every call, but its value is used only for real
                        // devices, where true means write and false means read.
                        bool bDigType = _PropertySetter.GetBooleanProperty("DIGType", _nChannelID);
                        // A simulated device takes the choice kept in isRead8Bit instead. That
                        // field starts true and changes only through SetDigitalRead and
                        // SetDigitalWrite.
                        if (m_IoObject.IsSimulated)
                        {
                            if (isRead8Bit)
                            {
                                type = enumMeasurementType.eRead8Bit;
                            }
                            else
                            {
                                type = enumMeasurementType.eWrite8Bit;
                            }
                            break;
                        }

                        if (bDigType)
                        {
                            type = enumMeasurementType.eWrite8Bit;
                        }
                        else
                        {
                            type = enumMeasurementType.eRead8Bit;
                        }
                    }
                    break;
                case enumMeasurementType.eTotalize:
                case enumMeasurementType.eTotalizeReset:
                    {
                        enumTotalizeType et = (enumTotalizeType)_PropertySetter.GetEnumProperty("TotalizeType", typeof(enumTotalizeType), _nChannelID);
                        // Any TotalizeType other than eRead is treated as reset.
                        if (et == enumTotalizeType.eRead)
                        {
                            type = enumMeasurementType.eTotalize;
                        }
                        else
                        {
                            type = enumMeasurementType.eTotalizeReset;
                        }
                    }
                    break;
                case enumMeasurementType.eDACWriteVolt:
                case enumMeasurementType.eDACWriteCurr:
                    {
                        enumDACWriteType et = (enumDACWriteType)_PropertySetter.GetEnumProperty("DACWriteType", typeof(enumDACWriteType), _nChannelID);
                        // Any DACWriteType other than eDacWriteCurr is treated as voltage.
                        if (et == enumDACWriteType.eDacWriteCurr)
                        {
                            type = enumMeasurementType.eDACWriteCurr;
                        }
                        else
                        {
                            type = enumMeasurementType.eDACWriteVolt;
                        }
                    }
                    break;
                case enumMeasurementType.eDACReadVolt:
                case enumMeasurementType.eDACReadCurr:
                    {
                        // A DAC read takes its current or voltage mode from the DACWriteType
                        // stored on the channel id two lower. For example, channel 103 follows
                        // channel 101's setting.
                        enumDACWriteType et = (enumDACWriteType)_PropertySetter.GetEnumProperty("DACWriteType", typeof(enumDACWriteType), _nChannelID - 2);
                        if (et == enumDACWriteType.eDacWriteCurr)
                        {
                            type = enumMeasurementType.eDACReadCurr;
                        }
                        else
                        {
                            type = enumMeasurementType.eDACReadVolt;
                        }
                    }
                    break;
            }

            return type;
        }

        /// <summary>
        /// Maps the TempProbe value back to a temperature type. eTC and eDEF both give eTemp, and a
        /// probe that is not listed leaves the input type as it was.
        /// </summary>
        private enumMeasurementType GetProbeFunction(enumMeasurementType eType)
        {
            enumMeasurementType type = eType;
            enumTemProbeType et = (enumTemProbeType)_PropertySetter.GetEnumProperty("TempProbe", typeof(enumTemProbeType), _nChannelID);
            switch (et)
            {
                case enumTemProbeType.eRTD:
                    type = enumMeasurementType.eTemp2WRTD;
                    break;                
                case enumTemProbeType.eFRTD:
                    type = enumMeasurementType.eTemp4WRTD;
                    break;
                case enumTemProbeType.eTHER:
                    type = enumMeasurementType.eTempTherm;
                    break;
                case enumTemProbeType.eFTHER:
                    type = enumMeasurementType.eTemp4WTherm;
                    break;
                case enumTemProbeType.eTC:
                case enumTemProbeType.eDEF:
                    type = enumMeasurementType.eTemp;
                    break;
            }
            return type;
        }

    }
}
