namespace Keysight.BenchVue.Common.DataloggerProxy
{
    using GenericProxy.XMLProxy;
    using Keysight.BenchVue.Common;
    using Keysight.BenchVue.Common.TypeSystem;
    using Keysight.BenchVue.Common.TypeSystem.DAQ;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// One scan channel of a module. It resolves the channel's measurement function from the stored
    /// properties, builds the matching measurement object, and holds the scale and alarm settings
    /// and the list of supported functions.
    /// </summary>
    internal class ScanChannelSettings : ChannelSettings, IScanChannelSettings, IChannelSettings, IBasicSettings
    {
        private BasicMeasurement _baiscMeaurement;
        private ScaleSettings _scaleSetting;
        private AlarmSettings _alarmSettings;
        private List<enumMeasurementType> _suportedFunctions;
        /// <summary>
        /// -1 means there is no coupled channel. Otherwise it holds the full channel id returned by
        /// DAQUtility, such as 102, not a list index.
        /// </summary>
        private int _nCoupledChannelNo;
        
        public int CoupledChannelNo
        {
            get{
                // Coupling depends on the partner channel's current function, so every read
                // recomputes it instead of trusting a cached value.
                IsCoupled();
                return _nCoupledChannelNo;
            }
        }
        //Only fot SimuMode
        private bool isRead8Bit = true;

        public ScanChannelSettings(IModuleSettings module, Device IoObject, SettingBlock oParentBlock, string ChannelName) : base(module, IoObject, oParentBlock, ChannelName)
        {
            // Starts uncoupled. IsCoupled overwrites this whenever it runs.
            _nCoupledChannelNo = -1; 
        }

        /// <summary>
        /// Always returns 0. A channel with no setting block is left unconfigured, and Measurement,
        /// Scale, AlarmSettings and SupportedFunctions stay null.
        /// </summary>
        public virtual int Init()
        {
            int nRetrun = 0;
            if(_SettingBlock == null)
            {
                return nRetrun;
            }
         
            // Only internal DMM modules get a measurement block, supported functions and scale and
            // alarm settings. Other modules keep those members null.
            if (_module.IsInternalDMM)
            {

                // A channel coupled to a four-wire or full-bridge partner builds no measurement
                // block of its own, so its Measurement stays null while the partner holds the
                // measurement.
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
        /// Scale and alarm objects are created only when the setting block has a matching child
        /// block. Callers must expect null when it has none.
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
                // The 34952A module gets the digital alarm variant. Every other module uses the
                // generic AlarmSettings.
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
        /// Returns true, and stores the partner id, only when the partner channel is measuring one
        /// of the four functions that occupy two channels. Otherwise it clears the stored id to -1.
        /// </summary>
        private bool IsCoupled()
        {
            // The first argument tells DAQUtility whether the mainframe is a 34980A, because
            // channel pairing differs by instrument.
            int nCouplNo = DAQUtility.GetCoupledChannelId(_module.Owner.InstrumentName.Equals("34980A"), _module.ModuleName, _module.MaxChannel, ChannelNo, false);

            if(nCouplNo == -1)
            {
                return false;
            }

            // The partner id carries a slot prefix, and only the last two digits select the
            // channel. For example, 102 % 100 - 1 = 1 gives the second entry of Channels. The
            // partner's Measurement must already be built, or this dereference throws.
            enumMeasurementType eType = ((IScanChannelSettings)_module.Channels[nCouplNo % 100 - 1]).Measurement.MeasurementType;
            if (eType == enumMeasurementType.enumMeasurementTypeFDirectStrain ||
                eType == enumMeasurementType.enumMeasurementTypeResistance4Wire ||
                eType == enumMeasurementType.enumMeasurementTypeTemperature4WireTherm ||
                eType == enumMeasurementType.enumMeasurementTypeTemperature4WireRTD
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
                return _suportedFunctions;
            }
        }

        public IBasicMeasurement Measurement
        {
            get
            {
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
                // Analog output modules never measure, whatever the stored Function property says.
                if (_module.ModuleType == enumModuleType.enumModuleAnalogOut)
                {
                    return enumMeasurementType.enumMeasurementTypeDoNotMeasure;
                }
                
                // The stored Function is only a coarse family. For digital and temperature
                // families, the exact function is recovered from sub-properties such as DIGType,
                // TotalizeType, DACWriteType and TempProbe.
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
            // Writes the function property, then the sub-properties for digital or temperature
            // kinds, and then rebuilds the measurement block. The block is built last so that it
            // sees the properties that were just written.
            set
            {
                try
                {
                    // On Blanca models, and on the 34980 for digital functions, Function is
                    // written only for kinds that are not temperature, digital or computed. Those
                    // kinds are expressed only through the sub-properties set below. All other
                    // cases write Function directly.
                    if (!(m_IoObject.IsBlancaModel || (m_IoObject.Is34980Model && DAQUtility.IsDigitalFunction(value))))
                    {
                        _PropertySetter.SetEnumProperty("Function", value, _nChannelID, true, true);
                    }
                    else
                    {
                        if (!DAQUtility.IsTempFunction(value) && !DAQUtility.IsDigitalFunction(value) && value != enumMeasurementType.enumMeasurementTypeComputedChannel)
                        {
                            _PropertySetter.SetEnumProperty("Function", value, _nChannelID, true, true);
                        }                            
                    }

                    if (DAQUtility.IsDigitalFunction(value))
                    {
                        SetDigitalMeasurement(value);
                    }
                    else if (DAQUtility.IsTempFunction(value))
                    {
                        SetTempMeasurement(value);
                    }

                    // The measurement object must follow the new function even when the property
                    // write above was skipped.
                    SetMeasurmentBlock(value);
                }
                catch (BenchVueException ex)
                {
                    // For error -221 only, the local measurement block is still switched to the
                    // requested function and the error is logged rather than raised. Every other
                    // BenchVue error propagates, and the block is left unchanged.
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
        /// Records which variant of a digital family was chosen, so that the getter can tell the
        /// variants apart later. DigitalRead8 and DigitalWrite8 also send commands to the
        /// instrument.
        /// </summary>
        private void SetDigitalMeasurement(enumMeasurementType measType)
        {
            switch (measType)
            {
                case enumMeasurementType.enumMeasurementTypeTotalize:
                    _PropertySetter.SetEnumProperty("TotalizeType", enumTotalizeType.enumTotalize, _nChannelID, false, true);
                    break;
                case enumMeasurementType.enumMeasurementTypeTotalizeReset:
                    _PropertySetter.SetEnumProperty("TotalizeType", enumTotalizeType.enumTotalizeReset, _nChannelID, false,true);
                    break;
                case enumMeasurementType.enumMeasurementTypeDACWriteVolt:
                    _PropertySetter.SetEnumProperty("DACWriteType", enumDACWriteType.enumDACWriteVolt, _nChannelID, false, true);
                    break;
                case enumMeasurementType.enumMeasurementTypeDACWriteCurr:
                    _PropertySetter.SetEnumProperty("DACWriteType", enumDACWriteType.enumDACWriteCurr, _nChannelID, false, true);
                    break;
                case enumMeasurementType.enumMeasurementTypeDigitalRead8:
                    SetDigitalRead();
                    break;
                case enumMeasurementType.enumMeasurementTypeDigitalWrite8:
                    SetDigitalWrite();
                    break;
            }
        }

        /// <summary>
        /// On a 34980 the port is set to input before it is read. The byte query result is
        /// discarded.
        /// </summary>
        private void SetDigitalRead()
        {
            if (m_IoObject.IsSimulated)
            {
                isRead8Bit = true;
            }

            if(m_IoObject.Is34980Model)
            {
                m_IoObject.Command(string.Format("CONF:DIG:DIR INP,(@{0})", _nChannelID), true);
            }

            m_IoObject.Query(string.Format("DIG:DATA:BYTE? (@{0})", _nChannelID));
        }

        /// <summary>
        /// Configuring a write drives every bit of the port high.
        /// </summary>
        private void SetDigitalWrite()
        {
            if (m_IoObject.IsSimulated)
            {
                isRead8Bit = false;
            }

            if (m_IoObject.Is34980Model)
            {
                // Measurement is still the block for the previous function at this point, because
                // SetMeasurmentBlock runs after this call. Until a Digital34980Write block exists,
                // the default of 8 bits and 255 is used.
                Digital34980Write d = Measurement as Digital34980Write;
                int bitWidth = 8;
                uint value = 255;
                if (d!=null)
                {
                    bitWidth = (int)d.PortWidth;
                    // All ones for the port width, treated as bytes. For example, PortWidth 1
                    // gives 2^8 - 1 = 255, and PortWidth 2 gives 65535.
                    value = (uint)(Math.Pow(2, bitWidth * 8) - 1);
                }
                m_IoObject.Command(string.Format("SOUR:DIG:DATA {0},(@{1})", value, _nChannelID), true);
            }
            else
            {
                // Instruments other than the 34980 take a single byte, so the value is fixed at
                // 255.
                m_IoObject.Command(string.Format("SOUR:DIG:DATA:BYTE 255,(@{0})", _nChannelID), true);
            }
              
        }

        /// <summary>
        /// Stores the probe type that GetProbeFunction later maps back to the temperature function.
        /// Other function values write nothing.
        /// </summary>
        private void SetTempMeasurement(enumMeasurementType measType)
        {
            switch (measType)
            {
                case enumMeasurementType.enumMeasurementTypeTemparature:
                    _PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.enumTemRTD, _nChannelID, false, true);
                    break;
                case enumMeasurementType.enumMeasurementTypeTemperature2WireTherm:
                    _PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.enumTemTherm, _nChannelID, false, true);
                    break;
                case enumMeasurementType.enumMeasurementTypeTemperature4WireTherm:
                    _PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.enumTemTherm4W, _nChannelID, false, true);
                    break;
                case enumMeasurementType.enumMeasurementTypeTemperature2WireRTD:
                    _PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.enumTemRTD2W, _nChannelID, false, true);
                    break;
                case enumMeasurementType.enumMeasurementTypeTemperature4WireRTD:
                    _PropertySetter.SetEnumProperty("TempProbe", enumTemProbeType.enumTemRTD4W, _nChannelID, false, true);
                    break;

            }
        }

        /// <summary>
        /// Replaces Measurement with a fresh object for the given function. There is no default
        /// case, so an unlisted function, such as DoNotMeasure, keeps the previous object.
        /// </summary>
        internal void SetMeasurmentBlock(enumMeasurementType eMeasType)
        {
            switch (eMeasType)
            {
                case enumMeasurementType.enumMeasurementTypeACVoltage:
                    {
                        _baiscMeaurement = new ACVoltage(this, m_IoObject, _SettingBlock);
                        break;
                    }

                case enumMeasurementType.enumMeasurementTypeDCVoltage:
                    {
                        _baiscMeaurement = new DCVoltage(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeDCCurrent:
                    {
                        _baiscMeaurement = new DCCurrent(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeACCurrent:
                    {
                        _baiscMeaurement = new ACCurrent(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeTemparature:
                    {
                        _baiscMeaurement = new Temparature(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeTemperature2WireTherm:
                    {
                        _baiscMeaurement = new Temp2WTherm(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeTemperature4WireTherm:
                    {
                        _baiscMeaurement = new Temp4WTherm(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeTemperature2WireRTD:
                    {
                        _baiscMeaurement = new Temp2WRTD(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeTemperature4WireRTD:
                    {
                        _baiscMeaurement = new Temp4WRTD(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeTWDirectStrain:
                    {
                        _baiscMeaurement = new TWDirectStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeFDirectStrain:
                    {
                        _baiscMeaurement = new FDirectStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeQBendingStrain:
                    {
                        _baiscMeaurement = new QBendingStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeHBendingStrain:
                    {
                        _baiscMeaurement = new HBendingStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeHPoissonStrain:
                    {
                        _baiscMeaurement = new HPoissonStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeFPoissonStrain:
                    {
                        _baiscMeaurement = new FPoissonStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeFBendingStrain:
                    {
                        _baiscMeaurement = new FBendingStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeFBenPoissonStrain:
                    {
                        _baiscMeaurement = new FBenPoissonStrain(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeFrequency:
                    {
                        _baiscMeaurement = new Frequency(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypePeriod:
                    {
                        _baiscMeaurement = new Period(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeResistance2Wire:
                    {
                        _baiscMeaurement = new Ohms2wMeasurement(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeResistance4Wire:
                    {
                        _baiscMeaurement = new Ohms4wMeasurement(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeDigitalRead8:
                    {
                        // The 34980A has its own digital read and write classes. Every other
                        // instrument uses the 8-bit classes.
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

                case enumMeasurementType.enumMeasurementTypeDigitalWrite8:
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

                case enumMeasurementType.enumMeasurementTypeTotalize:
                    {
                        _baiscMeaurement = new TotalizeMeasurement(this, m_IoObject, _SettingBlock);
                        break;
                    }

                case enumMeasurementType.enumMeasurementTypeTotalizeReset:
                    {
                        _baiscMeaurement = new TotalizeResetMeasurement(this, m_IoObject, _SettingBlock);
                        break;
                    }

                case enumMeasurementType.enumMeasurementTypeDACWriteVolt:
                    {
                        _baiscMeaurement = new DACWriteVolt(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeDACWriteCurr:
                    {
                        _baiscMeaurement = new DACWriteCurr(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeDACReadVolt:
                    {
                        _baiscMeaurement = new DACReadVolt(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeDACReadCurr:
                    {
                        _baiscMeaurement = new DACReadCurr(this, m_IoObject, _SettingBlock);
                        break;
                    }

                case enumMeasurementType.enumMeasurementTypeCapacitance:
                    {
                        _baiscMeaurement = new Capacitance(this, m_IoObject, _SettingBlock);
                        break;
                    }
                case enumMeasurementType.enumMeasurementTypeDiode:
                    {
                        _baiscMeaurement = new Diode(this, m_IoObject, _SettingBlock);
                        break;
                    }

                case enumMeasurementType.enumMeasurementTypeComputedChannel:
                    {
                        _baiscMeaurement = new BuiltInComputed(this, m_IoObject, _SettingBlock);
                        break;
                    }
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch on each call, adding a function for every child block
        /// present in the setting block. List order follows the order of these checks, not any
        /// order in the block.
        /// </summary>
        internal void AddSuportedFunctions()
        {
            _suportedFunctions = new List<enumMeasurementType>();
            if (_SettingBlock.GetSettingBlock("VOLT") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeDCVoltage);
            }
            if (_SettingBlock.GetSettingBlock("VOLT:AC") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeACVoltage);
            }
            if (_SettingBlock.GetSettingBlock("CURR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeDCCurrent);
            }
            if (_SettingBlock.GetSettingBlock("CURR:AC") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeACCurrent);
            }
            if (_SettingBlock.GetSettingBlock("PER") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypePeriod);
            }
            if (_SettingBlock.GetSettingBlock("FREQ") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeFrequency);
            }
            if (_SettingBlock.GetSettingBlock("RES") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeResistance2Wire);
            }
            if (_SettingBlock.GetSettingBlock("FRES") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeResistance4Wire);
            }
            if (_SettingBlock.GetSettingBlock("TEMP") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeTemparature);
            }
            if (_SettingBlock.GetSettingBlock("TEMP2WRTD") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeTemperature2WireRTD);
            }
            if (_SettingBlock.GetSettingBlock("TEMP4WRTD") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeTemperature4WireRTD);
            }
            if (_SettingBlock.GetSettingBlock("TEMPTHERM") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeTemperature2WireTherm);
            }
            if (_SettingBlock.GetSettingBlock("TEMP4WTHERM") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeTemperature4WireTherm);
            }
            if (_SettingBlock.GetSettingBlock("Read8Bit") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeDigitalRead8);
            }
            if (_SettingBlock.GetSettingBlock("Write8Bit") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeDigitalWrite8);
            }
            if (_SettingBlock.GetSettingBlock("Totalize") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeTotalize);
            }
            if (_SettingBlock.GetSettingBlock("TotalizeReset") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeTotalizeReset);
            }
            if (_SettingBlock.GetSettingBlock("DACWriteVolt") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeDACWriteVolt);
            }
            if (_SettingBlock.GetSettingBlock("DACWriteCurr") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeDACWriteCurr);
            }
            if (_SettingBlock.GetSettingBlock("DACReadVolt") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeDACReadVolt);
            }
            if (_SettingBlock.GetSettingBlock("DACReadCurr") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeDACReadCurr);
            }            
            if (_SettingBlock.GetSettingBlock("CAP") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeCapacitance);
            }
            if (_SettingBlock.GetSettingBlock("DIOD") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeDiode);
            }
            if (_SettingBlock.GetSettingBlock("DSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeTWDirectStrain);
            }
            if (_SettingBlock.GetSettingBlock("FDSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeFDirectStrain);
            }
            if (_SettingBlock.GetSettingBlock("QBENSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeQBendingStrain);
            }
            if (_SettingBlock.GetSettingBlock("HBENSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeHBendingStrain);
            }
            if (_SettingBlock.GetSettingBlock("HPOISSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeHPoissonStrain);
            }
            if (_SettingBlock.GetSettingBlock("FBENSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeFBendingStrain);
            }
            if (_SettingBlock.GetSettingBlock("FPOISSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeFPoissonStrain);
            }
            if (_SettingBlock.GetSettingBlock("FBENPOISSTR") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeFBenPoissonStrain);
            }
            // Computed channels are offered only when this DAQ970A-named block exists.
            if (_SettingBlock.GetSettingBlock("DAQ970A Computed Channels") != null)
            {
                _suportedFunctions.Add(enumMeasurementType.enumMeasurementTypeComputedChannel);
            }
        }

        /// <summary>
        /// Maps a digital family back to its exact variant using sub-properties. Values outside
        /// these families are returned unchanged.
        /// </summary>
        private enumMeasurementType GetDigitalFunction(enumMeasurementType eType)
        {
            enumMeasurementType type = eType;

            switch (eType)
            {
                case enumMeasurementType.enumMeasurementTypeDigitalWrite8:
                case enumMeasurementType.enumMeasurementTypeDigitalRead8:
                    {
                        // The property is read even in simulation, but the simulated branch below
                        // ignores it.
                        bool bDigType = _PropertySetter.GetBooleanProperty("DIGType", _nChannelID);
                        if (m_IoObject.IsSimulated)
                        {
                            if (isRead8Bit)
                            {
                                type = enumMeasurementType.enumMeasurementTypeDigitalRead8;
                            }
                            else
                            {
                                type = enumMeasurementType.enumMeasurementTypeDigitalWrite8;
                            }
                            break;
                        }

                        // A true DIGType means write. A false one means read.
                        if (bDigType)
                        {
                            type = enumMeasurementType.enumMeasurementTypeDigitalWrite8;
                        }
                        else
                        {
                            type = enumMeasurementType.enumMeasurementTypeDigitalRead8;
                        }
                    }
                    break;
                case enumMeasurementType.enumMeasurementTypeTotalize:
                case enumMeasurementType.enumMeasurementTypeTotalizeReset:
                    {
                        enumTotalizeType et = (enumTotalizeType)_PropertySetter.GetEnumProperty("TotalizeType", typeof(enumTotalizeType), _nChannelID);
                        // Any TotalizeType other than enumTotalize is reported as TotalizeReset.
                        if (et == enumTotalizeType.enumTotalize)
                        {
                            type = enumMeasurementType.enumMeasurementTypeTotalize;
                        }
                        else
                        {
                            type = enumMeasurementType.enumMeasurementTypeTotalizeReset;
                        }
                    }
                    break;
                case enumMeasurementType.enumMeasurementTypeDACWriteVolt:
                case enumMeasurementType.enumMeasurementTypeDACWriteCurr:
                    {
                        enumDACWriteType et = (enumDACWriteType)_PropertySetter.GetEnumProperty("DACWriteType", typeof(enumDACWriteType), _nChannelID);
                        // Any DACWriteType other than enumDACWriteCurr is reported as
                        // DACWriteVolt.
                        if (et == enumDACWriteType.enumDACWriteCurr)
                        {
                            type = enumMeasurementType.enumMeasurementTypeDACWriteCurr;
                        }
                        else
                        {
                            type = enumMeasurementType.enumMeasurementTypeDACWriteVolt;
                        }
                    }
                    break;
                case enumMeasurementType.enumMeasurementTypeDACReadVolt:
                case enumMeasurementType.enumMeasurementTypeDACReadCurr:
                    {
                        // DAC read channels take the setting from the channel two ids below. For
                        // example, channel 1003 reads the DACWriteType of 1001.
                        enumDACWriteType et = (enumDACWriteType)_PropertySetter.GetEnumProperty("DACWriteType", typeof(enumDACWriteType), _nChannelID - 2);
                        if (et == enumDACWriteType.enumDACWriteCurr)
                        {
                            type = enumMeasurementType.enumMeasurementTypeDACReadVolt;
                        }
                        else
                        {
                            type = enumMeasurementType.enumMeasurementTypeDACReadCurr;
                        }
                    }
                    break;
            }

            return type;
        }

        /// <summary>
        /// Maps the stored probe type to the detailed temperature function. A plain RTD and other
        /// thermocouple types both map to the general Temparature function.
        /// </summary>
        private enumMeasurementType GetProbeFunction(enumMeasurementType eType)
        {
            enumMeasurementType type = eType;
            // An unrecognized probe type leaves the incoming function unchanged.
            enumTemProbeType et = (enumTemProbeType)_PropertySetter.GetEnumProperty("TempProbe", typeof(enumTemProbeType), _nChannelID);
            switch (et)
            {
                case enumTemProbeType.enumTemRTD2W:
                    type = enumMeasurementType.enumMeasurementTypeTemperature2WireRTD;
                    break;                
                case enumTemProbeType.enumTemRTD4W:
                    type = enumMeasurementType.enumMeasurementTypeTemperature4WireRTD;
                    break;
                case enumTemProbeType.enumTemTherm:
                    type = enumMeasurementType.enumMeasurementTypeTemperature2WireTherm;
                    break;
                case enumTemProbeType.enumTemTherm4W:
                    type = enumMeasurementType.enumMeasurementTypeTemperature4WireTherm;
                    break;
                case enumTemProbeType.enumTemRTD:
                case enumTemProbeType.enumTemOtherTCPs:
                    type = enumMeasurementType.enumMeasurementTypeTemparature;
                    break;
            }
            return type;
        }

    }
}
