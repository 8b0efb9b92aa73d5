/*
 * Drives a scan and digitizer session on a data-acquisition instrument, or fakes one when the
 * device is simulated. InitMeasurement or InitMeasurementDigitizer starts acquisition.
 * InitializeVariablesForFetchingData must run before GetScanData, because it sets the reading
 * format, the scan list and the start time that relative timestamps are added to. GetScanData then
 * parses each response and holds readings until a complete pass over the scan list arrives.
 * Running state comes from bits of the owner's standard operation register, or from two private
 * flags on a simulated device. Those flags are set by the init methods and cleared by the abort
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using System.Threading;
using System.Globalization;
using System.Collections;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    class MeasurementScan : BasicSettings, IMeasurementScan
    {
        protected readonly IDAQ _owner;
        protected DateTime _dtScanStartTime;
        private IList<int> _scanList;
        /// <summary>
        /// Channel ID base taken from the owner once at construction; simulated data divides
        /// channel IDs by it.
        /// </summary>
        private readonly int _channeFormat;
        /// <summary>
        /// Holds one pass's readings keyed by channel ID until the scan list's last channel
        /// arrives; the sorted keys emit them in channel order.
        /// </summary>
        private SortedDictionary<int, MeasurementData> _listWaiting4LastChannelData;
        private double _simulatedRampValue = 1d;

        public MeasurementScan(IDAQ owner, Device IoObject, SettingBlock oParentBlock)
            : base(IoObject, oParentBlock, "MeasurementScan")
        {
            _owner = owner;
            _channeFormat = _owner.ChannelFormat_ID_Base;
        }

        public void FormatDataForScan()
        {
            // These switches make each reading carry alarm, channel, time and unit. With relative
            // time, each reading's fields have the four-field layout that GetScanData parses.
            m_IoObject.Command("FORM:READ:ALAR ON\n", true);
            m_IoObject.Command("FORM:READ:CHAN ON\n", true);
            m_IoObject.Command("FORM:READ:TIME ON\n", true);
            m_IoObject.Command("FORM:READ:UNIT ON\n", true);
            m_IoObject.Command("FORM:READ:TIME:TYPE REL\n", true);
        }

        public bool InitMeasurement()
        {
            // Stays true unless logging has to be switched off below.
            bool retval = true;

            if (m_IoObject.IsSimulated)
            {
                IsSimulatedScanRunning = true;
            }

            if (m_IoObject.IsBlancaModel)
            {
                // A response of "1" means logging is enabled; only in that case and with the
                // register bit at index 7 of the binary string equal to '0' is logging disabled.
                string datalog = m_IoObject.Query("MMEM:LOG:ENAB?\n");
                //8th bit will specify whether SCD is enabled or datalog is running
                if (DAQUtility.Decimal2Binary(_owner.StatusSystem.StandardOperationRegister.Condition)[7].Equals('0') && datalog == "1")
                {
                    m_IoObject.Command(string.Format("MMEM:LOG:ENAB {0}\n", "0"), true);
                    // False tells the caller that logging was turned off, but Init is still
                    // executed below.
                    retval = false;
                }
            }

            _PropertySetter.ExecuteProperty("Init", "");

            return retval;
        }

        public bool InitMeasurementDigitizer(string Channels)
        {
            bool retValue = true;

            if (m_IoObject.IsSimulated)
            {
                IsSimulateDigitizerRunning = true;
            }

            // The channel list string is passed as given to the InitDigi setting.
            _PropertySetter.SetStringProperty("InitDigi", Channels);

            return retValue;
        }
        public void SendManualTrigger()
        {
            // *TRG is the IEEE 488.2 common trigger command.
            m_IoObject.Command("*TRG", true);
        }

        public int GetDeviceError(ref string errorMessage)
        {
            return m_IoObject.GetDeviceError(ref errorMessage);
        }

       

        public void InitializeVariablesForFetchingData()
        {
            // Formatting is sent first so that readings fetched later carry the fields and
            // relative times that GetScanData expects.
            FormatDataForScan();
            _scanList = _owner.ScanList;
            // A fresh dictionary drops any partial pass left from an earlier session.
            _listWaiting4LastChannelData = new SortedDictionary<int, MeasurementData>();
            if (m_IoObject.IsSimulated)
            {
                // Set directly here, because ScanStartTime itself returns this field on a
                // simulated device.
                _dtScanStartTime = DateTime.Now;
            }
            else
            {
                // On a real device this reads the start time from the instrument, which relative
                // reading times are added to.
                _dtScanStartTime = ScanStartTime; // To maintain retro compatibility
            }
        }

        public bool IsScanRunningOnInstrument {
            get
            {
                if(m_IoObject.IsSimulated)
                {
                    return IsSimulatedScanRunning;
                }
                else if((Convert.ToUInt16(_owner.StatusSystem.StandardOperationRegister.Condition) & 16) > 0 )
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsWaiting4Trigger
        {
            get
            {
                if(m_IoObject.IsSimulated)
                {
                    return false;
                }
                else if(m_IoObject.ModelNo == "34970A")
                {
                    // On the 34970A, waiting is inferred from a running scan with nothing yet
                    // buffered.
                    if(IsScanRunningOnInstrument && GetPendingDataCount == 0)
                    {
                        return true;
                    }
                }
                else if(m_IoObject.ModelNo == "34972A" && (Convert.ToUInt16(_owner.StatusSystem.StandardOperationRegister.Condition) & 32) > 0)
                {
                    return true;
                }
                return false;
            }
        }

        public void AbortInstrumentScanning()
        {
            if(m_IoObject.IsSimulated)
            {
                IsSimulatedScanRunning = false;
            }
            // The Abort setting is executed on simulated devices too, after the local flag is
            // cleared.
            _PropertySetter.ExecuteProperty("Abort", "");
        }

        public int GetPendingDataCount {
            get
            {
                if(m_IoObject.IsSimulated)
                {
                    if(IsSimulatedScanRunning)
                    {
                        // A running simulated scan always reports one reading per scan-list
                        // channel as pending, and zero otherwise.
                        return _owner.ScanList.Count;
                    }
                    return 0;
                }
                else
                {
                    return _PropertySetter.GetIntProperty("NoOfDataPoints", 0);
                }
            }
        }

        public DateTime ScanStartTime
        {
            get
            {
                if(m_IoObject.IsSimulated)
                {
                    return _dtScanStartTime;
                }
                else
                {
                    // The reply is split on commas into year, month, day, hour, minute and
                    // fractional seconds.
                    string[] year = _PropertySetter.GetStringProperty("ScanStartTime", "").Split(new char[] { ',' });
                    // A year field of "0000" falls back to the current local time.
                    if (year[0] == "0000")
                    {
                        return DateTime.Now;
                    }
                    else
                    {
                        // Minutes are kept whole and the seconds are added as a double. For
                        // example, fields Y,M,D,10,30,12.5 give 10:30:00 plus 12.5 s, which is
                        // 10:30:12.5.
                        DateTime dtUTC = new DateTime(Convert.ToInt32(year[0]), Convert.ToInt32(year[1]), Convert.ToInt32(year[2]), Convert.ToInt32(year[3]), Convert.ToInt32(year[4]), 0);
                        DateTime oStartTime = dtUTC.AddSeconds(Convert.ToDouble(year[5], CultureInfo.InvariantCulture));
                        return oStartTime;
                    }
                }
            }
        }

        public DateTime SCDTriggerTime()
        {
            if (m_IoObject.IsSimulated)
            {
                return DateTime.Now;
            }

            // Same reply layout and "0000" fallback as ScanStartTime, but read from the
            // SCDTriggerTime setting.
            string[] year = _PropertySetter.GetStringProperty("SCDTriggerTime", "").Split(new char[] { ',' });
            if (year[0] == "0000")
            {
                return DateTime.Now;
            }

            DateTime dtUTC = new DateTime(Convert.ToInt32(year[0]), Convert.ToInt32(year[1]), Convert.ToInt32(year[2]), Convert.ToInt32(year[3]), Convert.ToInt32(year[4]), 0);
            DateTime oStartTime = dtUTC.AddSeconds(Convert.ToDouble(year[5], CultureInfo.InvariantCulture));
            return oStartTime;
        }

        public DateTime DigitizerTriggerTime(int channelNo, int recordNo)
        {
            if (m_IoObject.IsSimulated)
            {
                return DateTime.Now;
            }

            // The argument is the record number followed by a channel list, so record 2 on channel
            // 101 sends "2,(@101)".
            string[] year = _PropertySetter.GetStringProperty("DigitizerTriggerTime", recordNo.ToString() + ",(@" + channelNo.ToString() + ")").Split(new char[] { ',' });
            if (year[0] == "0000")
            {
                return DateTime.Now;
            }

            DateTime dtUTC = new DateTime(Convert.ToInt32(year[0]), Convert.ToInt32(year[1]), Convert.ToInt32(year[2]), Convert.ToInt32(year[3]), Convert.ToInt32(year[4]), 0);
            DateTime oStartTime = dtUTC.AddSeconds(Convert.ToDouble(year[5], CultureInfo.InvariantCulture));
            return oStartTime;
        }

        public MeasurementData[] GetScanData(int nMaxPoint)
        {
            if (m_IoObject.IsSimulated)
            {
                return GetSimulatedScanData();
            }
            else
            {
                // Asks for at most nMaxPoint readings; the reply is cleaned by
                // ProxyHelper.RemoveHashElement before splitting.
                string command = string.Format("R? {0}\n", nMaxPoint);
                string sData = m_IoObject.Query(command);
                sData = ProxyHelper.RemoveHashElement(sData);

                string[] oData = sData.Split(new char[] { ',' });

                // Each reading is exactly four fields: value with optional unit, relative seconds,
                // channel ID and alarm. For example, 8 fields give 2 readings, while 7 fields make
                // the whole reply return null.
                if (oData.Length % 4 > 0)
                {
                    return null;
                }
                List<MeasurementData> oRetValue = new List<MeasurementData>();
                for (int i = 0; i < oData.Length; i += 4)
                {
                    MeasurementData oTempData = new MeasurementData();
                    // A value such as "23.5 C" splits into the number and the unit; a bare number
                    // leaves Unit unset.
                    string[] measValue = oData[i].Trim().Split(new char[] { ' ' });
                    oTempData.Data = Convert.ToDouble(measValue[0], CultureInfo.InvariantCulture);
                    if (measValue.Length > 1)
                    {
                        oTempData.Unit = measValue[1];
                    }

                    // The relative time is added to the start time captured in
                    // InitializeVariablesForFetchingData.
                    DateTime dtTime = _dtScanStartTime.AddSeconds(Convert.ToDouble(oData[i + 1], CultureInfo.InvariantCulture));
                    oTempData.TimeStamp = dtTime;
                    oTempData.ChannelID = Convert.ToInt32(oData[i + 2]);
                    oTempData.Alarm = Convert.ToInt32(oData[i + 3]);

                    /*
                     * in case hold is not implemented from instrument side, the retrieval seems to be timson-based. the result
                     * read is arranged by slot sequence instead of readtime. so we need this part to guarantee all channels are
                     * read before plotting the channel.
                     * 
                     * to save some memory, this algorithm assumes that the data comes in two kinds of sequence:
                     *  1. sorted by channel
                     *  2. timeout -> sorted by slot sequence
                     *  
                     *  so list length will not be exceeding number of channels in scanlist.
                     *  
                     *  + expecting one-set of new data in, the existing data is old and will go overwritten in subsequent data.
                     *  + regardless of the trigger source, it seems the timeout option could always mess. as such we need this holding feature too.
                     *  + on trigger externally, for betty models and 70k model, hang the args read and will guarantee to trigger when the last module is triggered.
                     */
                    _listWaiting4LastChannelData[oTempData.ChannelID] = oTempData;
                    //if timeout and new channels overlaping before trigger could be processed with this simple condition.
                    if (_scanList.Last() == oTempData.ChannelID)
                    {
                        // A pass is emitted only if every scan-list channel has a reading. For
                        // scan list 101,102,103, readings 101,102,103 yield three values, but 101
                        // then 103 yields none. The held set is cleared either way, so the next
                        // pass starts empty. The last-channel check relies on _scanList being
                        // non-empty.
                        if (_scanList.Count == _listWaiting4LastChannelData.Count)
                        {
                            oRetValue.AddRange(_listWaiting4LastChannelData.Values);
                        }
                        _listWaiting4LastChannelData.Clear();

                    }

                }
                return oRetValue.ToArray();
            }
        }

        public void RemoveData()
        {
            // The instrument is read in chunks of at most 100 readings per request.
            int READ_MAX = 100; //MAXIMUM_NUMBER_OF_READINGS_PER_READ_COMMAND
            int nRemains = GetPendingDataCount;

            // With a large backlog, a new Init followed by Abort is tried before reading, and the
            // count is taken again.
            if (nRemains > READ_MAX)
            {
                try
                {
                    InitMeasurement();
                    AbortInstrumentScanning();
                    nRemains = GetPendingDataCount;
                }
                catch (Exception ex)
                {
                    // A failure is only logged, and draining continues with the count taken before
                    // the try.
                    BenchVueLogger.Instance.LogError("MeasurementScan.RemoveData():Error Occured : " + ex.Message + ex.StackTrace);
                }
            }
            // For example, 250 pending gives reads of 100, then 100, then 50, with the count
            // re-queried from the device after each read.
            while (nRemains > 0)
            {
                if (nRemains > READ_MAX)
                {
                    nRemains = READ_MAX;
                }
                // The returned readings are discarded; the read only serves to remove them from
                // the instrument.
                _PropertySetter.GetStringProperty("ReadDataPoints", nRemains.ToString());
                nRemains = GetPendingDataCount;
            }
        }



        public int GetRecords(int chanId)
        {
            // The channel ID is passed as the argument of the Records setting.
            return _PropertySetter.GetIntProperty("Records", chanId);
        }
        #region FUNCTIONALITY COVERED BY WORKFLOW
        /// <summary>
        /// checks and returns whether SCD is enabled or not
        /// </summary>
        public bool IsSCDData
        {
            get
            {
                // Without a module in slot 0 there is no SCD, and the instrument is not queried.
                if (_owner.Modules.Count(arg => arg.SlotNo == 0) == 0)
                {
                    return false;
                }
                //Verifying whether SCD is enabled or not 
                if (!(m_IoObject.Query("DIAG:LAST:INIT:CONF? \n") == "(@)"))
                {
                    return true;
                }
                else
                    return false;
            }
        }
        #endregion

        #region DIGITIZER

        public bool IsDigitizingRunningOnIntrument
        {
            get
            {
                if (m_IoObject.IsSimulated)
                {
                    return IsSimulateDigitizerRunning;
                }
                else if ((Convert.ToUInt16(_owner.StatusSystem.StandardOperationRegister.Condition) & 4) > 0)
                {
                    return true;
                }
                return false;
            }
        }

        public void AbortInstrumentDigitizing()
        {
            if (m_IoObject.IsSimulated)
            {
                IsSimulateDigitizerRunning = false;
            }
            _PropertySetter.ExecuteProperty("AbortDigi", "");
        }

        public DigitizerRawData GetDigitizerData(int startPoint, int endPoint, int recordNo, int chanId)
        {
            if (m_IoObject.IsSimulated)
            {
                // The sample count is inclusive, so points 0 to 999 produce 1000 simulated
                // samples.
                return GetSimulateDigitizerData(endPoint - startPoint + 1, recordNo, chanId);
            }
            else
            {
                DigitizerRawData oRetValue = new DigitizerRawData();
                // Record, start and end points and channel list are sent in one FETCh3 query, and
                // the reply is kept as raw bytes.
                string command = "FETCh3:DATA? " + recordNo.ToString() + ", " + startPoint.ToString() + "," + endPoint.ToString() + ", (@" + chanId.ToString() + ")";
                oRetValue.RawData = m_IoObject.QueryBinaryData(command);
                oRetValue.ChannelID = chanId;
                oRetValue.RecordNo = recordNo;
                // The unit labels the raw bytes as single-precision samples, unlike the "double"
                // label used for SCD data.
                oRetValue.Unit = "float";
                return oRetValue;
            }
        }

        public DigitizerRawData GetSCDData(int startPoint, int endPoint, int chanId)
        {
            if (m_IoObject.IsSimulated)
            {
                return GetSimulateDigitizerData(endPoint - startPoint + 1, 1, chanId, true);
            }
            else
            {
                DigitizerRawData oRetValue = new DigitizerRawData();
                // The query names no channel, so chanId is only stamped on the result, and the
                // record is always 1.
                string command = "FETCh:DATA? " + startPoint.ToString() + "," + endPoint.ToString();
                oRetValue.RawData = m_IoObject.QueryBinaryData(command);
                oRetValue.ChannelID = chanId; // assume only one channel is enabled in SCP
                oRetValue.RecordNo = 1;
                oRetValue.Unit = "double";
                return oRetValue;
            }
        }

        /// <summary>
        /// returns the data which can be plotted.
        /// </summary>
        /// <returns></returns>
        MeasurementData[] GetSimulatedScanData()
        {
            IList<int> oScanList = _owner.ScanList;
            List<MeasurementData> oRetValue = new List<MeasurementData>();
            Random ran = new Random();

            foreach (int iVal in oScanList)
            {
                // Only channels whose ID divided by the channel base is below 9 are simulated.
                // With a base of 100, channel 305 is included and 901 is not.
                if (iVal / _channeFormat < 9)
                {
                    var _data = new MeasurementData
                    {
                        Alarm = 0,
                        ChannelID = iVal,
                        Data = 0,
                    };
                    ChannelSettings dummyChSetting = FindSelectedScanChannel(iVal);

                    // A channel not found in any scan or digitizer module keeps Data 0.
                    if (dummyChSetting != null)
                    {
                        enumMeasurementType dummyType = (dummyChSetting as ScanChannelSettings).MeasurementType;
                        switch (dummyType)
                        {
                            case enumMeasurementType.eTotalize:
                                // Random.Next excludes its upper bound, so totalize values span 0
                                // to 99999 and 8-bit values 0 to 254; every other type gets a
                                // double in [0, 1).
                                _data.Data = ran.Next(0, 100000);
                                break;
                            case enumMeasurementType.eRead8Bit:
                                _data.Data = ran.Next(0, 255);
                                break;
                            default:
                                _data.Data = ran.NextDouble();
                                break;
                        }
                    }
                    _data.TimeStamp = DateTime.Now;
                    oRetValue.Add(_data);
                }
            }
            return oRetValue.ToArray();
        }

        DigitizerRawData GetSimulateDigitizerData(int length, int recordNo, int chanId, bool isDouble = false)
        {
            float amplitude = 3;
            float frequency = 5;
            List<float> values = new List<float>();
            DigitizerRawData oReturnValue;
            for (int i = 0; i < length; i++)
            {
                // Traces five sine cycles of peak 3 across the buffer. With length 100, i=5 gives
                // 3*sin(π/2) = 3.
                float value = (float)(amplitude * Math.Sin((2 * Math.PI * i * frequency) / length));
                values.Add(value);
            }
            oReturnValue = new DigitizerRawData();
            if (isDouble)
            {
                // Samples are widened to double and encoded with BitConverter, giving 8 bytes per
                // sample against 4 in the float branch.
                oReturnValue.RawData = values.Select(arg => (double)arg).SelectMany(value => BitConverter.GetBytes(value)).ToArray();
                oReturnValue.Unit = "double";
            }
            else
            {
                oReturnValue.RawData = values.SelectMany(value => BitConverter.GetBytes(value)).ToArray();
                oReturnValue.Unit = "float";
            }
            oReturnValue.ChannelID = chanId;
            oReturnValue.RecordNo = recordNo;
            // A 10 ms pause is added to every simulated fetch.
            Thread.Sleep(10);
            return oReturnValue;
        }
        #endregion //DIGITIZER

        #region Simulation
        MeasurementData[] GetSimulatedScanData_OLD()
        {
            IList<int> oScanList = _owner.ScanList;
            List<MeasurementData> oRetValue = new List<MeasurementData>();
            Random ran = new Random();

            foreach (int iVal in oScanList)
            {
                if (iVal / 100 < 9)
                {
                    MeasurementData _data = new MeasurementData();
                    _data.Alarm = ran.Next(0, 3);
                    _data.ChannelID = iVal;
                    if ((iVal == 303) || (iVal == 304))
                    {
                        _data.Data = ran.Next(23, 26);
                    }
                    else if ((iVal == 301) || (iVal == 302))
                    {
                        _data.Data = ran.Next(220, 240);
                    }
                    else if (iVal == 102)
                    {
                        _data.Data = (_simulatedRampValue++) / 10.00;
                    }
                    else
                    {
                        _data.Data = ran.NextDouble();
                    }
                    _data.TimeStamp = DateTime.Now;
                    oRetValue.Add(_data);
                }
            }
            return oRetValue.ToArray();
        }
        #endregion

        private ChannelSettings FindSelectedScanChannel(int nChannelID)
        {
            bool flag = false;
            ChannelSettings returnValue = null;

            // Null modules and modules that are neither scan nor digitizer are skipped. The first
            // channel whose number matches wins, or null if none matches.
            foreach (ModuleSettings mmS in _owner.Modules)
            {
                if (mmS != null)
                {
                    if (mmS.ModuleType == enumModuleType.eScanModule ||mmS.ModuleType == enumModuleType.eDigitizerModule)
                    {
                        foreach (ChannelSettings aSetting in mmS.Channels)
                        {
                            if (aSetting.ChannelNo == nChannelID)
                            {
                                returnValue = aSetting;
                                flag = true;
                                break;
                            }
                        }
                        if (flag) break;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Simulated-device flags read by the running-state properties; on real devices, state
        /// comes from the register instead.
        /// </summary>
        private bool IsSimulatedScanRunning { get; set; }
        private bool IsSimulateDigitizerRunning { get; set; }

    }
}
