/*
 * Wraps one data-acquisition instrument behind IDAQ. Initialize opens the Device unless the
 * resource is simulated or dummy. InitilizeSystem then loads the model's static SettingBlock,
 * builds a PropertySetter and probes each slot to fill Modules. After that,
 * StartStatusRegisterPooling runs a background status task when the static data has a status
 * block. Scan lists, digitizer lists and Description go through the PropertySetter, while the
 * miscellaneous operations send SCPI strings straight to the Device through the
 * PerformMiscOperation dispatcher. Close, Suspend, Resume, reset and Command share _DaqSyncObject,
 * and most members need Initialize to have run first because they use m_IoObject and _propSetter.
 */
namespace Keysight.BenchVue.Common.DataloggerProxy
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Text;
    using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
    using Keysight.BenchVue.Common.TypeSystem;
    using Keysight.BenchVue.Common.TypeSystem.DAQ;
    using System.Linq;

    #region Datalogger Class implements IDAQ

    /// <summary>
    /// Site implementation of the class "IDAQ"
    /// </summary>
    public class DAQ : IDAQ
    {
        #region Class members

        /// <summary>
        /// Filled by InitilizeSystem in slot order with empty slots removed, so an array index is
        /// not a slot number; SetModule replaces or nulls entries in place.
        /// </summary>
        private IModuleSettings[] _Modules;
        
        /// <summary>
        /// Created alongside _MainBlock in Initialize or InitilizeSystem; Description, ScanList and
        /// DigitizerScanList read and write instrument properties through it, so they need
        /// initialization first.
        /// </summary>
        private PropertySetter _propSetter;
        
        /// <summary>
        /// Getter Module settings for all the modules.
        /// This will be list of modules installed in DAQ
        /// </summary>
        public IModuleSettings[] Modules
        {
            // Returns the array itself, not a copy, so callers see later SetModule replacements.
            get { return _Modules; }
        }

        /// <summary>
        /// This is a member for monitor.
        /// </summary>
        public IMonitor _oMonitor { get; set; }

        /// <summary>
        /// Static setting data for the instrument's model, looked up by model number; it supplies
        /// the known module blocks, the MaxModuleCount property and the optional StatusBlock.
        /// </summary>
        private SettingBlock _MainBlock;

        /// <summary>
        /// Getter for  XMLProxy.SettingBlock.
        /// </summary>
        public SettingBlock MainBlock
        {
            get { return _MainBlock; }
        }
        
        /// <summary>
        /// True only when the DMMInstall property is true and then DMMEnable is also true; set by
        /// InitilizeSystem.
        /// </summary>
        private bool _bIsDMMStatus;

        /// <summary>
        /// Device class for IO communication.
        /// </summary>
        private Device m_IoObject;

        /// <summary>
        /// Object of Trigger
        /// </summary>
        private ITrigger _oTrigger;
        
        /// <summary>
        /// Object of MeasurementScan
        /// </summary>
        private IMeasurementScan _oMeasurementScan;
        
        /// <summary>
        /// Set only when the static data contains a StatusBlock whose settings initialize with 0;
        /// while it is null, StartStatusRegisterPooling does nothing.
        /// </summary>
        private IStatusSystemSettings _StatusSystem;
        
        /// <summary>
        /// Status System Pooling Task
        /// </summary>
        private StatusPoolingTask _StatusPoolingTask;
        
        /// <summary>
        /// Set by SuspendConnection and cleared by ResumeConnection; read under _DaqSyncObject so
        /// ResetDevice can skip work while the connection is closed.
        /// </summary>
        private bool _IsIOSuspended;

        /// <summary>
        /// _internalDMMOdo stands for DMM inbuild cycle odometer.
        /// </summary>
        private int[] _internalDMMOdo;

        /// <summary>
        /// Module names for the slots of a simulated instrument, indexed by slot minus one; null
        /// means the model's default list is used.
        /// </summary>
        private List<string> _simulateModules;

        #endregion Class members

        /// <summary>
        /// Raised when a hardware status changes.
        /// </summary>
        public event EventHandler HWStatusEvent;

        /// <summary>
        /// Raised when the status pooling task reports an exception.
        /// </summary>
        public event delegateThreadedExceptionReported ReportThreadedTaskExceptionEvent;

        /// <summary>
        /// Lock object to track Initialize and SimulateInitialize segregation.
        /// </summary>
        private readonly object _DaqSyncObject = new object();

        /// <summary>
        /// Datalogger constructor
        /// </summary>
        public DAQ()
        {
            // Starting with empty lists means the simulated getters return an empty list, not
            // null, before any setter has run.
            _scanList = new List<int>();
            _digitizerScanList = new List<int>();
            _StatusPoolingTask = null;
        }

        /// <summary>
        /// Gets the IODevice.
        /// </summary>
        /// <value>The IODevice.</value>
        internal Device IODevice
        {
            get { return m_IoObject; }
        }

        /// <summary>
        /// Getter for  Instrument name
        /// </summary>
        public string InstrumentName
        {
            // Reads straight from the device, so it throws a NullReferenceException before
            // Initialize or after a non-simulated Close has cleared m_IoObject.
            get { return this.m_IoObject.ModelNo; }
        }

        /// <summary>
        /// Getter for  Description
        /// </summary>
        /// <value>A string value.</value>
        /// 
        /// <returns>
        /// The product specific description of the instrument.
        /// </returns>
        public string Description
        {
            // Read from the instrument property on each access, so it needs Initialize first.
            get { return this._propSetter.GetStringProperty("Description", "", 0); }
        }

        /// <summary>
        /// Getter for  Supported modules
        /// </summary>
        public List<IModuleSettings> GetSupportedModules
        {
            get
            {
                // Builds fresh, uninitialized ModuleSettings with slot 0 and no options for every
                // block of type Module in the static data, so the result follows the model's
                // static data rather than the slots probed by InitilizeSystem; each access
                // allocates new objects.
                List<IModuleSettings> oModuleSettings = new List<IModuleSettings>();
                foreach (String strModule in this._MainBlock.GetAllBlock)
                {
                    SettingBlock moduleBlock = this._MainBlock.GetSettingBlock(strModule);
                    if (moduleBlock.BlockType.Equals("Module"))
                    {
                        IModuleSettings setting = new ModuleSettings(this, m_IoObject, this._MainBlock, moduleBlock.Name, "", 0);
                        oModuleSettings.Add(setting);
                    }
                }

                return oModuleSettings;
            }
        }

        /// <summary>
        /// Getter for  Address
        /// </summary>
        public string Address
        {
            get { return m_IoObject.Address; }
        }

        /// <summary>
        /// Getter for DMM is install or not status.
        /// </summary>
        public bool DMMStatus
        {
            get { return this._bIsDMMStatus; }
        }

        private IList<int> _scanList;

        /// <summary>
        /// Getter and Setter for The Scan List (which channels are scanned).
        /// </summary>
        /// <value>
        /// a scan-list.
        /// </value>
        public IList<int> ScanList
        {
            get
            {
                /// as no way to Get scan from simulated module 
                if (m_IoObject.IsSimulated)
                    return _scanList;

                // For a real instrument the list is read back on every access: the ScanList
                // property reply is split into items and each goes through Convert.ToInt32, so a
                // non-numeric item throws, while a null array gives an empty list.
                IList<int> list = new List<int>();
                String[] channelList = ProxyHelper.ArrayFromResponse(this._propSetter.GetStringProperty("ScanList", "", 0));
              
                if (channelList != null)
                {
                    foreach (String item in channelList)
                    {
                        list.Add(Convert.ToInt32(item));
                    }
                }
                return list;
            }
            set
            {
                /// No define way to save it to DataLogger so save it in temp variable.
                _scanList = value;
                StringBuilder builder = new StringBuilder();
                if (value != null)
                {
                    for (Int32 i = 0; i < value.Count; i++)
                    {
                        // Channels whose number divided by _ChannelFormat_ID_Base is 9 or more are
                        // left out of the command; with base 100, the list {101, 102, 901} gives
                        // 901 / 100 = 9, so only "(@101,102)" is sent.
                        if ((value[i] / this._ChannelFormat_ID_Base) < 9)
                        {
                            // A comma goes before every channel but the first one written.
                            if (builder.Length > 0)
                            {
                                builder.Append("," + value[i]);
                            }
                            else
                            {
                                builder.Append(value[i]);
                            }
                        }
                    }
                }

                // A null or fully filtered list still sends the empty list "(@)" to the
                // instrument.
                string formatedChannelList = "(@" + builder.ToString() + ")";
                // This setter does not check IsSimulated, so the property write is attempted in
                // both cases; only the cached copy is what the simulated getter returns.
                this._propSetter.SetStringProperty("ScanList", formatedChannelList, 0, false, true);
            }
        }

        private IList<int> _digitizerScanList;

        /// <summary>
        /// Getter and Setter for Digitizer ScanList (which channels are checked).
        /// </summary>
        /// <value>The digitizer scan list.</value>
        public IList<int> DigitizerScanList
        {
            get
            {
                /// as no way to Get scan from simulated module
                if (m_IoObject.IsSimulated)
                    return _digitizerScanList;


                // On real hardware the enabled channels are read back from the instrument rather
                // than taken from the cached list.
                return DigitizerEnabledChannelList();
            }
            set /// no need of {1,1} channel to check this. As on and off command anyway has to been sent
            {

                /// No define way to save it to DataLogger so save it in temp variable.
                _digitizerScanList = value;

                // A simulated instrument keeps only the cached list; no commands are sent.
                if (m_IoObject.IsSimulated)
                    return;

                // Only differences are sent. The enabled set is read once, then a requested
                // channel that is not yet enabled gets ",1,<ch>" and an enabled one no longer
                // requested gets ",0,<ch>". For example, cached {101} against enabled {102} sends
                // ",1,101" and ",0,102".
                List<int> enabledChannelsList = DigitizerEnabledChannelList();
                // The foreach casts each Modules entry to ModuleSettings; only digitizer modules
                // outside slot 0 are touched, and a channel already in the desired state sends
                // nothing.
                foreach (ModuleSettings setting in Modules)
                {
                    if (setting.IsDigitizer && setting.SlotNo != 0)
                    {
                        foreach (ChannelSettings channelSettings in setting.Channels)
                        {
                            if (_digitizerScanList.Contains(channelSettings.ChannelNo) && !enabledChannelsList.Contains(channelSettings.ChannelNo))
                            {
                                this._propSetter.SetStringProperty("DigiList", ",1," + channelSettings.ChannelNo.ToString(), 0, false, true);
                            }
                            else if (!_digitizerScanList.Contains(channelSettings.ChannelNo) && enabledChannelsList.Contains(channelSettings.ChannelNo))
                            {
                                this._propSetter.SetStringProperty("DigiList", ",0," + channelSettings.ChannelNo.ToString(), 0, false, true);
                            }
                        }
                    }
                }
            }
        }

        private List<int> DigitizerEnabledChannelList()
        {
            //e.g. <FF>{“DigiList”, “#3,1,102”};
            String list = this._propSetter.GetStringProperty("DigiList", "", 0);

            // The character after the leading '#' gives how many characters follow in the header;
            // with "#3,1,102" it is 3, and Remove(0, 3 + 2) drops "#3,1," to leave "102".
            int length = Convert.ToInt32(list[1].ToString());

            var result = list.Remove(0, length + 2);

            List<int> enabledChannelsList = new List<int>();
            if (result.Length > 0)
            {
                // Only comma-separated items exactly three characters long are parsed as channel
                // numbers and the rest are dropped; an empty remainder yields an empty list.
                enabledChannelsList = result.Split(',').Where(arg => arg.Length == 3).Select(int.Parse).ToList();
            }

            return enabledChannelsList;
        }

        /// <summary>
        /// Channel-number bases exposed to callers and used by the ScanList setter; InitilizeSystem
        /// raises all three tenfold when Is34980Model is true.
        /// </summary>
        private int _ComputedChannel_ID_Base = 900;
        private int _BuiltInComputedChannel_ID_Base = 400;
        private int _ChannelFormat_ID_Base = 100;

        /// <summary>
        /// Getter of <see cref="ITrigger"/>
        /// </summary>
        public ITrigger Trigger
        {
            get
            {
                // Created once from the device and static block current at first access and then
                // reused, so it is not rebuilt if Initialize runs again.
                if (this._oTrigger == null)
                {
                    this._oTrigger = new Trigger(this.m_IoObject, this._MainBlock);
                }

                return this._oTrigger;
            }
        }

        /// <summary>
        /// Getter of  <see cref="IMeasurementScan"/>
        /// </summary>
        public IMeasurementScan MeasurementScanSystem
        {
            get
            {
                // Same one-time lazy creation as Trigger, with this DAQ passed in as well.
                if (this._oMeasurementScan == null)
                {
                    this._oMeasurementScan = new MeasurementScan(this, this.m_IoObject, this._MainBlock);
                }

                return this._oMeasurementScan;
            }
        }

        /// <summary>
        /// Getter for  IMonitor
        /// </summary>
        public IMonitor Monitor
        {
            get
            {
                // Because _oMonitor has a public setter, assigning null makes the next access
                // build a new Monitor.
                if (this._oMonitor == null)
                {
                    this._oMonitor = new Monitor(this, this.m_IoObject, this._MainBlock);
                }

                return this._oMonitor;
            }
        }

        /// <summary>
        /// Getter for  Cycle odometers for DMM inbuild memory
        /// </summary>
        public int[] InternalDMMOdo
        {
            get
            {
                // Null until UploadOdoCount runs; after that it holds the parsed DMM cycle counts,
                // or an empty array when that query was skipped.
                return this._internalDMMOdo;
            }
        }

        /// <summary>
        /// Getter for for ComputedChannel_ID_Base
        /// </summary>
        public int ComputedChannel_ID_Base
        {
            get { return _ComputedChannel_ID_Base; }
        }

        /// <summary>
        /// Getter for for BuiltInComputedChannel_ID_Base
        /// </summary>
        public int BuiltInComputedChannel_ID_Base
        {
            get { return _BuiltInComputedChannel_ID_Base; }
        }

        /// <summary>
        /// Getter for for ChannelFormat_ID_Base
        /// </summary>
        public int ChannelFormat_ID_Base
        {
            get { return _ChannelFormat_ID_Base; }
        }

        #region Instrument Level function

        /// <summary>
        /// With IsDummy only the static data and PropertySetter are loaded, so nothing is opened,
        /// no modules are probed and no polling starts. Otherwise a real resource is opened,
        /// InitilizeSystem must return 0, and status polling starts last, once _StatusSystem is
        /// known.
        /// </summary>
        public void Initialize(InstrumentResource oResource, bool IsDummy = false)
        {
            this.m_IoObject = new Device(oResource);

            if (IsDummy)
            {
                this._MainBlock = StaticDataManager.Instance.GetInstStaticData(this.m_IoObject.ModelNo);
                this._propSetter = new PropertySetter(this.m_IoObject, this._MainBlock);

                return;
            }

            if (!oResource.IsSimulated)
            {
                try
                {
                    // An open failure clears m_IoObject before rethrowing, so later calls see no
                    // device; COM errors are wrapped as they are, and other exceptions are wrapped
                    // with code -1.
                    m_IoObject.Open();
                }
                catch (System.Runtime.InteropServices.COMException exp)
                {
                    BenchVueLogger.Instance.LogError(exp.Message + exp.StackTrace);
                    this.m_IoObject = null;
                    throw new BenchVueException(exp);
                }
                catch (Exception exp)
                {
                    BenchVueLogger.Instance.LogError(exp.Message + exp.StackTrace);

                    m_IoObject = null;
                    throw new BenchVueException(exp, -1);
                }
            }

            // A simulated resource skips Open but still runs InitilizeSystem, which then fills
            // slots from GetSimulatedModules; SetSimulatedModule must therefore be called before
            // Initialize to take effect.
            int result = this.InitilizeSystem();
            if (result != 0)
            {
                // The nonzero code from a failed module or status-system Init is carried inside
                // the exception.
                throw new BenchVueException(new InvalidOperationException("Module initialisation failed"), result);
            }
            this.StartStatusRegisterPooling();
        }

        /// <summary>
        /// Get Instrument meta information and populate the information of installed channels and other hardware status.
        /// </summary>
        /// <returns> 0 success, other values - error code.</returns>
        public int InitilizeSystem()
        {
            // Clears the instrument's status and error queue before any probing query is sent.
            this.m_IoObject.Command("*CLS", false);
            try
            {
                this._MainBlock = StaticDataManager.Instance.GetInstStaticData(this.m_IoObject.ModelNo);
                this._propSetter = new PropertySetter(this.m_IoObject, this._MainBlock);
                this._bIsDMMStatus = this._propSetter.GetBooleanProperty("DMMInstall", 0);

                if (this._bIsDMMStatus)
                {
                    this._bIsDMMStatus = _propSetter.GetBooleanProperty("DMMEnable", 0);
                }

                // With base 1000, a ScanList channel such as 1001 (1001 / 1000 = 1) is kept and
                // 9001 is dropped.
                if (m_IoObject.Is34980Model)
                {
                    this._ComputedChannel_ID_Base = 9000;
                    this._BuiltInComputedChannel_ID_Base = 4000;
                    this._ChannelFormat_ID_Base = 1000;
                }

                // The slot count comes from the default value of the MaxModuleCount property in
                // the static data, not from the instrument.
                int maxModuleCount = Convert.ToInt32(this._MainBlock.GetProperty("MaxModuleCount").DefaultValue);

                int channelFormatDivisor = 100;
                int computedChannelSlotNumber = -1;
                int scdSlotNumber = -1;
                int slotNumberStart = 1;

                // An instrument with IsBlancaModel that answers the ACQ? probe gets one extra
                // array element for slot 0, which holds the module named SCD and makes the loop
                // start at 0.
                if (m_IoObject.IsBlancaModel && CheckSCDSupportibility())
                {
                    this._Modules = new IModuleSettings[maxModuleCount + 1];

                    scdSlotNumber = 0; /// SCD is the first slot
                    slotNumberStart = 0;
                }
                else
                {
                    this._Modules = new IModuleSettings[maxModuleCount];
                }
                

                /// for 34980A only
                if (m_IoObject.Is34980Model)
                {
                    // The CTYP query passes slot times divisor: slot 2 becomes "SYST:CTYP? 200" by
                    // default, but "SYST:CTYP? 2" when Is34980Model is true.
                    channelFormatDivisor = 1;
                }
                else if (m_IoObject.IsBlancaModel)
                {
                    // On an IsBlancaModel instrument slot 4 is not queried; it is filled with the
                    // built-in computed-channel set instead.
                    computedChannelSlotNumber = 4;
                }

                // Cleared once an initialized module reports eScanModule; on real hardware the
                // computed-channel slot is added only if this happened in an earlier slot.
                bool bAnalogModuleNotFound = true;

                // Advances once per slot considered, skipped ones included, so it doubles as the
                // array index: without SCD slot n goes to index n - 1, and with SCD slot n goes to
                // index n.
                int defaultModuleSlotsCount = 0;

                /// loop starts from zero when SCD is supported, for all other it starts from 1
                for (int slotNumber = slotNumberStart; slotNumber <= maxModuleCount; slotNumber++)
                {
                    string moduleName = "";
                    string options = "Sim"; /// "Sim" is mandatory to create simulated module as per manger implementation
                    if (slotNumber == scdSlotNumber)
                    {
                        // Slot 0 is reached only when SCD is supported, and it is named SCD with
                        // no options on real and simulated devices alike.
                        moduleName = "SCD";
                        options = string.Empty;
                    }
                    else if (!this.m_IoObject.IsSimulated)
                    {
                        /// DAQ970A has record of its built-in channel set like other dynamic module
                        if (slotNumber == computedChannelSlotNumber && m_IoObject.IsBlancaModel)
                        {
                            if (!bAnalogModuleNotFound)
                            {
                                moduleName = "DAQ970A Computed Channels";
                                options = string.Empty;
                            }
                            else
                            {
                                // With no analog scan module before it, the computed-channel slot
                                // is skipped while the index count still advances.
                                defaultModuleSlotsCount++;
                                continue;
                            }
                        }
                        else
                        {
                            // The reply is split on commas, with field 1 used as the module name
                            // and field 3 as its options; a reply with fewer than four fields
                            // throws IndexOutOfRangeException out of Initialize.
                            string strSCPI = string.Format("SYST:CTYP? {0}\n", slotNumber * channelFormatDivisor);

                            string moduleResonse = this.m_IoObject.Query(strSCPI);
                            string[] strModuleDetails = moduleResonse.Split(new char[] { ',' });
                            moduleName = strModuleDetails[1];
                            options = strModuleDetails[3];
                        }
                    }
                    else
                    {
                        // When simulated, the computed-channel slot is added whether or not an
                        // analog module was found.
                        if (slotNumber == computedChannelSlotNumber && m_IoObject.IsBlancaModel)
                        {
                            moduleName = "DAQ970A Computed Channels";
                            options = string.Empty;
                        }
                        else
                        {
                            // Slot n takes entry n - 1 of the simulated list, so the list needs an
                            // entry for every probed slot.
                            moduleName = this.GetSimulatedModules[slotNumber - 1];
                        }
                        
                    }

                    // A name the static data does not know leaves its array element null; those
                    // nulls are removed at the end.
                    if (this._MainBlock.GetSettingBlock(moduleName) == null)
                    {
                        /// No log need to be created here, required CA-197
                        defaultModuleSlotsCount++;
                        continue;
                    }


                    ModuleSettings oModuleSettings = new ModuleSettings(this, this.m_IoObject, this._MainBlock, moduleName, options, slotNumber);

                    // A failing Init returns its code at once; later slots and the status system
                    // are not processed.
                    int result = oModuleSettings.Init();

                    if (result != 0)
                    {
                        return result;
                    }

                    this._Modules[defaultModuleSlotsCount] = oModuleSettings;

                    if (oModuleSettings.ModuleType == enumModuleType.eScanModule)
                    {
                        bAnalogModuleNotFound = false;
                    }

                    defaultModuleSlotsCount++;

                }


                // The status system is optional; without a StatusBlock no StatusSystemSettings is
                // created here, and polling can only start if _StatusSystem is already set.
                if (this._MainBlock.GetSettingBlock("StatusBlock") != null)
                {
                    StatusSystemSettings oStatusSystemSettings = new StatusSystemSettings(this, m_IoObject, this._MainBlock);
                    int result = oStatusSystemSettings.Init();
                    if (result != 0)
                    {
                        return result;
                    }
                    this._StatusSystem = oStatusSystemSettings;
                }

                // Compacting drops the empty slots; for example, modules found only in slots 1 and
                // 3 end up as a two-element array, so slot numbers must be read from SlotNo.
                _Modules = _Modules.Where(arg => arg != null).ToArray();
            }
            catch (Exception objException)
            {
                throw objException;
            }

            // 0 means every module found, and the status system if present, initialized
            // successfully.
            return 0;
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            // Only a non-simulated connection is stopped, closed and released; a simulated
            // instance keeps its Device.
            lock (_DaqSyncObject)
            {
                if (m_IoObject != null)
                {
                    if (!m_IoObject.IsSimulated)
                    {
                        this.StopStatusRegisterPooling();
                        m_IoObject.Close();
                        m_IoObject = null;
                    }
                }
            }
        }

        public bool IsSuspended
        {
            get
            {
                bool res = false;
                lock (_DaqSyncObject)
                {
                    res = _IsIOSuspended;
                }

                return res;
            }
        }

        public void SuspendConnection()
        {
            // Polling is stopped before the device is closed; StopStatusRegisterPooling takes the
            // same lock itself. With no device, the suspended flag is left unchanged.
            this.StopStatusRegisterPooling();
            lock (_DaqSyncObject)
            {
                if (m_IoObject != null)
                {
                    m_IoObject.Close();
                    _IsIOSuspended = true;
                }
            }
        }

        public void ResumeConnection()
        {
            lock (_DaqSyncObject)
            {
                if (m_IoObject != null)
                {
                    // Reopens the device and restarts polling while holding the lock; the flag is
                    // cleared only after both succeed, so an Open failure leaves IsSuspended true.
                    m_IoObject.Open();
                    this.StartStatusRegisterPooling();
                    _IsIOSuspended = false;
                }
            }
        }

        /// <summary>
        /// Unlocks the front panel.
        /// </summary>
        public void UnlockFrontPanel()
        {
            lock (_DaqSyncObject)
            {
                // Throws a NullReferenceException once a non-simulated Close has released the
                // device.
                m_IoObject.ReleaseKeyboardLock();
            }
        }

        /// <summary>
        /// Resets the device.
        /// </summary>
        public void ResetDevice()
        {
            lock (_DaqSyncObject)
            {
                // While suspended the device is closed, so the reset is skipped silently.
                if (_IsIOSuspended)
                    return;

                // Status is cleared before the reset command is sent.
                m_IoObject.Command("*CLS", true);
                m_IoObject.Command("*RST", true);
            }
        }

        /// For 970 determines if it is SCD or not, some 970 support SCD not all of them
        /// Sends the ACQ? query to check support
        private bool CheckSCDSupportibility()
        {
            bool bResult = true;
            var strSCPI = "ACQ?";

            // The probe is bounded by a 1000 ms timeout, and any exception, a timeout included,
            // means unsupported. The finally block restores the caller's timeout and clears the
            // error queue, so a rejected ACQ? leaves no error behind.
            var originalTimeOut = m_IoObject.TimeoutMilliseconds;
            try
            {
                // change timeout so analyser can timeout 
                m_IoObject.TimeoutMilliseconds = 1000;
                m_IoObject.Query(strSCPI);
                bResult = true;
            }
            catch
            {
                bResult = false;
            }
            finally
            {
                m_IoObject.TimeoutMilliseconds = originalTimeOut;
                m_IoObject.ClearErrorQueue();
            }

            return bResult;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is compatible persona model.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is compatible persona model; otherwise, <c>false</c>.
        /// </value>
        public bool IsCompatiblePersonaModel
        {
            get
            {
                // Compatible only when both persona replies are exactly the same string.
                string defaultModel = this.m_IoObject.Query("SYSTem:PERSona:MODel:DEFault? \n");
                string presentModel = this.m_IoObject.Query("SYSTem:PERSona:MODel? \n");
                if (defaultModel != presentModel)
                {
                    return false;
                }

                return true;
            }
        }

        public void StartStatusRegisterPooling()
        {
            // Has effect only after InitilizeSystem set _StatusSystem; a task that already exists
            // is left alone, so repeated calls start only one task.
            if (null == this._StatusSystem)
            {
                return;
            }

            if (null == this._StatusPoolingTask)
            {
                // Both handlers are attached before Start, so no exception or finish notification
                // raised after Start is missed; the task gets this DAQ and 1000.
                this._StatusPoolingTask = new StatusPoolingTask(this, 1000);
                this._StatusPoolingTask.ExceptionNotifier += new EventHandler<ParallelTaskExceptionEventArgs>(_StatusPoolingTask_ExceptionNotifier);
                this._StatusPoolingTask.TaskStatusNotifier += new EventHandler<ParallelTaskStatusEventArgs>(_StatusPoolingTask_TaskStatusNotifier);
                this._StatusPoolingTask.Start();
            }
        }

        public void StopStatusRegisterPooling()
        {
            lock (_DaqSyncObject)
            {
                if (null != this._StatusPoolingTask)
                {
                    // Stop is called under the lock, and the field is nulled so a later Start
                    // builds a new task.
                    this._StatusPoolingTask.Stop();
                    this._StatusPoolingTask = null;
                }
            }
        }

        private void _StatusPoolingTask_ExceptionNotifier(Object sender, ParallelTaskExceptionEventArgs oExp)
        {
            // Exceptions from the polling task are passed on to ReportThreadedTaskExceptionEvent;
            // with no subscriber they are dropped.
            if (this.ReportThreadedTaskExceptionEvent != null)
            {
                this.ReportThreadedTaskExceptionEvent(oExp.Exception);
            }
        }

        private void _StatusPoolingTask_TaskStatusNotifier(Object sender, ParallelTaskStatusEventArgs e)
        {
            //useful if we need to perform any action on task finish
            if (e.Status == ParallelTaskStatus.Finished)
            {
                // A finished task clears the field under the lock, so StartStatusRegisterPooling
                // can create a fresh one.
                lock (_DaqSyncObject)
                {
                    this._StatusPoolingTask = null;
                }
            }
        }

        /// <summary>
        /// Sets Module to the target DAQ.
        /// </summary>
        /// <param name="Name">The Module Name.</param>
        /// <param name="eType">Type of the module.</param>
        /// <param name="slotNo">The slot no.</param>
        /// <returns> 0 success, other values - error code. </returns>
        public int SetModule(String Name, enumModuleType eType, int slotNo)
        {
            int retCode = 0;
            int index = -1;
            try
            {
                // First throws, rather than returning null, when no module has this slot; the
                // catch below logs it and the method returns -1.
                IModuleSettings oSetModuleSetting = _Modules.First(x => x.SlotNo == slotNo);

                // When the slot already holds a module with this name it is reused. eInactive only
                // marks it inactive; any other type marks it active, sets the type and
                // reinitializes its channels, returning that code.
                if (oSetModuleSetting != null && oSetModuleSetting.ModuleName == Name)
                {
                    if (eType == enumModuleType.eInactive)
                    {
                        oSetModuleSetting.ActiveModuleMode = false;
                    }
                    else
                    {
                        oSetModuleSetting.ActiveModuleMode = true;
                        oSetModuleSetting.ModuleType = eType;
                        retCode = ((ModuleSettings)oSetModuleSetting).InitializeModuleChannels();
                    }

                    return retCode;
                }

                // A different name combined with eInactive deactivates the module already in the
                // slot rather than replacing it.
                if (eType == enumModuleType.eInactive)
                {
                    oSetModuleSetting.ActiveModuleMode = false;
                    return retCode;
                }

                index = Array.IndexOf(this._Modules, oSetModuleSetting);

                String strSimulate = "Sim";
                // The replacement is built from a fresh lookup of the model's static data with the
                // "Sim" option, and it takes the array position of the module it replaces.
                SettingBlock oSettingBlock = StaticDataManager.Instance.GetInstStaticData(this.m_IoObject.ModelNo);

                if (oSettingBlock.GetSettingBlock(Name) == null)
                {
                    // An unknown module name leaves a null at that position and still returns 0.
                    _Modules[index] = null;
                    return retCode;
                }

                ModuleSettings oMsetModuleValue = new ModuleSettings(this, this.m_IoObject, oSettingBlock, Name, strSimulate, slotNo);

                retCode = oMsetModuleValue.Init();

                // If Init fails, the old module stays in place.
                if (retCode != 0)
                {
                    return retCode;
                }

                oMsetModuleValue.ModuleType = eType;
                _Modules[index] = oMsetModuleValue;
            }
            catch (Exception ex)
            {
                String strError = "DAQ.cs: SetModule. - Error Occured : ";
                BenchVueLogger.Instance.LogError(strError + ex.Message + ex.StackTrace);
                // Any exception, such as no module in the slot or a failed cast, is logged and
                // turned into -1.
                retCode = -1;
            }

            return retCode;
        }

        #endregion Instrument Level function

        #region Miscellaneous I/O

        /// <summary>
        /// Performs the miscellaneous IO operation.
        /// i.e. getting equipment information, front panel visible status etc.
        /// </summary>
        /// <param name="eMiscIOCall">The miscellaneous call type.</param>
        /// <param name="oInOutParam">The in out parameter, parameters are passed according to the miscellaneous IO call.</param>
        /// <returns>returns 0 if success, else error codes</returns>
        public int PerformMiscOperation(enumMiscIOCall eMiscIOCall, ref object oInOutParam, Boolean bSynInstrDateTime = true, String slotNo = "DMM", String[] channels = null)
        {
            int nRetCode = 0;

            // Maps each call type to one helper; a call type not listed returns 0 and leaves
            // oInOutParam unchanged. bSynInstrDateTime also serves as the GetUnstrained flag for
            // the offset read, and slotNo is either the ACAL slot or the strain channel.
            switch (eMiscIOCall)
            {
                case enumMiscIOCall.eGet_FrontPanel:
                    nRetCode = GetFrontPanelVisible(ref oInOutParam);
                    break;

                case enumMiscIOCall.eSet_FrontPanel:
                    nRetCode = SetFrontPanelVisible(oInOutParam);
                    break;

                case enumMiscIOCall.eSync_InstTime:
                    // With the flag false nothing is sent and 0 is returned.
                    if (bSynInstrDateTime)
                        nRetCode = SyncIntrumentDateTime();
                    break;

                case enumMiscIOCall.eGet_InstTime:
                    nRetCode = GetInstrumentTime(ref oInOutParam);
                    break;

                case enumMiscIOCall.eUploadODOCount:
                    nRetCode = UploadOdoCount();
                    break;
                case enumMiscIOCall.eClear_Alarm:
                    nRetCode = ClearHWAlarm(ref oInOutParam);
                    break;
                case enumMiscIOCall.eGet_HWAlarmLow:
                    nRetCode = GetHWAlarmPriority(ref oInOutParam);
                    break;
                case enumMiscIOCall.eSet_HWAlarmLow:
                    nRetCode = SetHWAlarmPriority(oInOutParam);
                    break;
                case enumMiscIOCall.eGet_HWAlarmTrack:
                    nRetCode = GetHWAlarmTrackMode(ref oInOutParam);
                    break;
                case enumMiscIOCall.eSet_HWAlarmTrack:
                    nRetCode = SetHWAlarmTrackMode(oInOutParam);
                    break;
                case enumMiscIOCall.eGet_StateList:
                    nRetCode = GetInstrumentStateList(ref oInOutParam);
                    break;
                case enumMiscIOCall.eSet_StateName:
                    nRetCode = SetInstrumentStateName(ref oInOutParam);
                    break;
                case enumMiscIOCall.eState_Recall:
                    nRetCode = RecallInstrumentState(ref oInOutParam);
                    break;
                case enumMiscIOCall.eState_Store:
                    nRetCode = StoreInstrumentState(ref oInOutParam);
                    break;
                case enumMiscIOCall.eGet_AutoZero:
                    nRetCode = GetAutoZero(ref oInOutParam);
                    break;
                case enumMiscIOCall.eSet_AutoZero:
                    nRetCode = SetAutozero(oInOutParam);
                    break;
                case enumMiscIOCall.eGet_Alarm:
                    nRetCode = GetHWAlarm(ref oInOutParam);
                    break;
                case enumMiscIOCall.eClearAlarmQueue:
                    nRetCode = ClearAlarmQueue(ref oInOutParam);
                    break;
                case enumMiscIOCall.eGetCalDateTime:
                    // The plain calibration queries always use the "DMM" defaults; only the ACAL
                    // variants use slotNo.
                    nRetCode = GetInstCalDateTime(ref oInOutParam, false, "DMM");
                    break;
                case enumMiscIOCall.eGetACalDateTime:
                    nRetCode = GetInstCalDateTime(ref oInOutParam, true, slotNo);
                    break;
                case enumMiscIOCall.eGetCalTemp:
                    nRetCode = GetInstrCalTemp(ref oInOutParam, false, "DMM");
                    break;
                case enumMiscIOCall.eGetACalTemp:
                    nRetCode = GetInstrCalTemp(ref oInOutParam, true, slotNo);
                    break;
                case enumMiscIOCall.eApplyACAL:
                    nRetCode = ApplyACAL(ref oInOutParam, slotNo);
                    break;
                case enumMiscIOCall.eGetCurrentScreen:
                    nRetCode = GetCurrentScreen(ref oInOutParam);
                    break;
                case enumMiscIOCall.eGetUnstrainedOffset:
                    nRetCode = GetChannelUnstrained(ref oInOutParam, bSynInstrDateTime, slotNo);
                    break;
                case enumMiscIOCall.eSetUnstrainedOffset:
                    nRetCode = SetChannelUnstrained(ref oInOutParam, slotNo);
                    break;
            }

            return nRetCode;

        }

        private int GetUnstrained(ref object oInOutParam, bool GetUnstrained, String[] channels)
        {
            int nRetCode = 0;

            string[] a;

            //Build Channel List
            string strChannelList = string.Empty;
            // Builds "(@a, b, c)" with a comma and a space between items: ["101","102"] gives
            // "(@101, 102)", ["101"] gives "(@101)", and an empty array leaves an empty string.
            for (int i = 0; i < channels.Length; i++)
            {
                if (i == 0 && channels.Length > 1)
                    strChannelList = "(@" + channels[i] + ", ";
                else if (i == 0 && i == channels.Length - 1)
                    strChannelList = "(@" + channels[i] + ")";
                else if (i == channels.Length - 1)
                    strChannelList = strChannelList + channels[i] + ")";
                else
                    strChannelList = strChannelList + channels[i] + ", ";
            }

            string strQuery = "STRain:UNSTrained:IMMediate " + strChannelList;
            // The offset is first measured on the listed channels; when GetUnstrained is false it
            // is then set to 0. In both cases the current values are read back into oInOutParam as
            // a string array.
            m_IoObject.Command(strQuery, true);

            strQuery = "";
            if (!GetUnstrained)
            {
                strQuery = "STRain:UNSTrained 0," + strChannelList;
                m_IoObject.Command(strQuery, true);
            }

            strQuery = "STRain:UNSTrained? " + strChannelList;
            a = m_IoObject.QueryStringList(strQuery);


            oInOutParam = a;

            return nRetCode;
        }

        private int GetChannelUnstrained(ref object oInOutParam, bool GetUnstrained, String channel)
        {
            int nRetCode = 0;

            string a = "0.0";

            //Build Channel List
            string strChannelList = "(@" + channel + ")";

            // Same sequence as GetUnstrained, for one channel: channel "101" gives "(@101)", and
            // the reply is returned as a single string.
            string strQuery = "STRain:UNSTrained:IMMediate " + strChannelList;
            m_IoObject.Command(strQuery, true);

            strQuery = "";
            if (!GetUnstrained)
            {
                strQuery = "STRain:UNSTrained 0," + strChannelList;
                m_IoObject.Command(strQuery, true);
            }

            strQuery = "STRain:UNSTrained? " + strChannelList;
            a = m_IoObject.Query(strQuery);


            oInOutParam = a;

            return nRetCode;
        }

        private int SetChannelUnstrained(ref object oInOutParam, String channel)
        {
            int nRetCode = 0;

            // The text of oInOutParam is sent as the offset, and the instrument's reply to the
            // read-back query then replaces it; a null parameter throws.
            string a = oInOutParam.ToString(); ;
            string strChannelList = "(@" + channel + ")";

            string strQuery = "";

            strQuery = "STRain:UNSTrained " + a + "," + strChannelList;
            m_IoObject.Command(strQuery, true);

            strQuery = "STRain:UNSTrained? " + strChannelList;
            a = m_IoObject.Query(strQuery);

            oInOutParam = a;

            return nRetCode;
        }

        /// <summary>
        /// Shows the current scren of instrument
        /// </summary>
        /// <param name="oInOutParam">The Current Screen as ByteArray.</param>
        /// <returns></returns>
        private int GetCurrentScreen(ref object oInOutParam)
        {
            int retCode = 0;

            // The screen image is returned as the raw binary block from the device, with no
            // decoding here.
            byte[] oQueryValue = m_IoObject.QueryBinaryData("HCOPy:SDUMp:DATA?\n");

            oInOutParam = oQueryValue;

            return retCode;
        }


        /// <summary>
        /// Shows the front panel.
        /// </summary>
        /// <param name="oInOutParam">a boolean object visible status of front panel.</param>
        /// <returns></returns>
        private int GetFrontPanelVisible(ref object oInOutParam)
        {
            int nRetCode = 0;
            Boolean bShowFrontPanel = false;
            String strValue = "";

            strValue = m_IoObject.Query("DISP?\n");
            try
            {
                // Any nonzero number means visible; a non-numeric reply returns
                // COMMUNICATION_ERROR and leaves oInOutParam unchanged.
                if (Convert.ToInt32(strValue) == 0)
                {
                    bShowFrontPanel = false;
                }
                else
                {
                    bShowFrontPanel = true;
                }
            }
            catch
            {
                nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                return nRetCode;
            }

            oInOutParam = bShowFrontPanel;

            return nRetCode;
        }

        /// <summary>
        /// Sets the front panel visible.
        /// </summary>
        /// <param name="oInOutParam">a boolean object for passing front panel visibility.</param>
        /// <returns></returns>
        private int SetFrontPanelVisible(object oInOutParam)
        {
            int nRetCode = 0;
            String strCommand;

            // The unboxing cast throws InvalidCastException unless oInOutParam is a boxed bool,
            // and PerformMiscOperation does not catch it.
            if ((Boolean)oInOutParam)
            {
                strCommand = "DISP ON\n";
            }
            else
            {
                strCommand = "DISP OFF\n";
            }

            m_IoObject.Command(strCommand, true);

            return nRetCode;
        }

        /// <summary>
        /// Syn the intrument date time from local system data whence pc is connected.
        /// </summary>
        /// <returns></returns>
        private int SyncIntrumentDateTime()
        {
            int retCode = 0;
            String strCommand;

            DateTime currentDateTime = DateTime.Now;

            // Uses the PC's local clock, read once so date and time come from the same instant;
            // InvariantCulture keeps '.' as the decimal mark.
            strCommand = string.Format(CultureInfo.InvariantCulture, "SYST:DATE {0},{1},{2}\n", currentDateTime.Year, currentDateTime.Month, currentDateTime.Day);

            float nSec = currentDateTime.Second, nMSec = currentDateTime.Millisecond;
            nMSec = nMSec / 1000.0f;
            // Milliseconds are folded into fractional seconds: at 14:05:07.250 this gives 7.25 and
            // the command "SYST:TIME 14,5,7.25".
            float nSecTime = (float)(nSec + nMSec);

            string strTimeCmd = string.Format(CultureInfo.InvariantCulture, "SYST:TIME {0},{1},{2}\n", currentDateTime.Hour, currentDateTime.Minute, nSecTime);
            //Set Instruemnt Date
            m_IoObject.Command(strCommand, true);

            //Set Instrument Time
            m_IoObject.Command(strTimeCmd, true);

            return retCode;
        }

        /// <summary>
        /// Gets the instrument time.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int GetInstrumentTime(ref object oInOutParam)
        {
            int retCode = 0;
            String[] oQueryValue;
            DateTime oDateTime;

            oQueryValue = m_IoObject.QueryStringList("SYST:DATE?\n");
            string[] strTime = m_IoObject.QueryStringList("SYST:TIME?\n");

            // Both replies must have exactly three fields, or COMMUNICATION_ERROR is returned; the
            // parsing below is not guarded, so a non-numeric field throws to the caller.
            if (oQueryValue.Length != 3 || strTime.Length != 3)
            {
                retCode = AppErrorCode.COMMUNICATION_ERROR;
                return retCode;
            }

            // Seconds are parsed as a double and truncated, so "7.25" becomes 7 and the fraction
            // is lost.
            oDateTime = new DateTime(
                Convert.ToInt32(oQueryValue[0], CultureInfo.InvariantCulture), Convert.ToInt32(oQueryValue[1], CultureInfo.InvariantCulture), Convert.ToInt32(oQueryValue[2], CultureInfo.InvariantCulture),
                Convert.ToInt32(strTime[0], CultureInfo.InvariantCulture), Convert.ToInt32(strTime[1], CultureInfo.InvariantCulture), (int)Convert.ToDouble(strTime[2], CultureInfo.InvariantCulture));


            oInOutParam = oDateTime;

            return retCode;
        }

        /// <summary>
        /// Uploads the odo count.
        /// </summary>
        /// <returns></returns>
        private int UploadOdoCount()
        {
            int nRetCode = 0;
            try
            {
                // Reply values are matched to channels by position, so this walk and the list
                // builder go through Modules in the same order. An empty list means there is
                // nothing to read, and 0 is returned without a query.
                String strValue = this.GetChannelList4OdoMeterCount();
                if (strValue == "")
                    return 0;

                Object strQuery = "";
                String[] OdoValues;
                String[] dmmOdoValue = new String[0];

                strQuery = String.Format("DIAG:REL:CYCL? (@{0})\n", strValue);
                OdoValues = this.m_IoObject.QueryStringList((string)strQuery);

                // The DMM cycle query is sent only when InstrumentName matches neither of the two
                // model strings; otherwise dmmOdoValue stays an empty array, so _internalDMMOdo
                // becomes empty rather than null.
                if (this.InstrumentName != "DAQ970A" && this.InstrumentName != "34980A")
                {
                    dmmOdoValue = this.m_IoObject.QueryStringList("DIAG:DMM:CYCL?\n");
                }

                if (dmmOdoValue != null)
                {
                    // A non-integer DMM count throws here and, through the outer catch, makes the
                    // result -1.
                    _internalDMMOdo = Array.ConvertAll(dmmOdoValue, int.Parse);
                }

                int count = 0;
                foreach (ModuleSettings setting in this.Modules)
                {
                    // The same filter as in the list builder, so the counts stay aligned.
                    if (setting != null && setting.ModuleType != enumModuleType.eBuiltInComputedModule && setting.ModuleName != "34907A" && setting.ModuleName != "DAQM907A" && setting.ModuleType != enumModuleType.eInactive && setting.ModuleName != "DAQM909A" && setting.ModuleName != "34952A" && setting.ModuleType != enumModuleType.eDigitizerModule && setting.ModuleName != "SCD")
                    {
                        // Per module, visible channels are consumed first and hidden ones after,
                        // the order in which GetChannelList4OdoMeterCount appended them; visible
                        // channels are consumed only for scan and switch module types.
                        if (setting.ModuleType == enumModuleType.eScanModule)
                        {
                            IChannelSettings[] channelSettings = setting.Channels;
                            for (Int32 loop = 0; loop < channelSettings.Count(); loop++)
                            {
                                // Running out of reply values stops filling this module's
                                // channels; any channel left over keeps its earlier odometer
                                // value.
                                if (count >= OdoValues.Length)
                                {
                                    break;
                                }

                                ChannelSettings ch = (ChannelSettings)channelSettings[loop];
                                try
                                {
                                    try
                                    {
                                        ch.Odometer = Convert.ToInt64(OdoValues[count]);
                                    }
                                    catch
                                    {
                                        ch.Odometer = -1;
                                    }
                                }
                                finally
                                {
                                    // count advances in finally even when parsing fails, so an
                                    // unreadable value marks only its own channel as -1 and the
                                    // rest stay aligned.
                                    count++;
                                }
                            }
                        }
                        else if (setting.ModuleType == enumModuleType.eSwitchModule)
                        {
                            IChannelSettings[] channelSettings = setting.Channels;
                            for (Int32 loop = 0; loop < channelSettings.Count(); loop++)
                            {
                                if (count >= OdoValues.Length)
                                {
                                    break;
                                }

                                SwitchChannelSettings ch = (SwitchChannelSettings)channelSettings[loop];
                                try
                                {
                                    try
                                    {
                                        ch.Odometer = Convert.ToInt64(OdoValues[count]);
                                    }
                                    catch
                                    {
                                        ch.Odometer = -1;
                                    }
                                }
                                finally
                                {
                                    count++;
                                }
                            }
                        }

                        IChannelSettings[] hiddenChannelSettings = setting.HiddenChannels;

                        if (hiddenChannelSettings != null)
                        {
                            for (Int32 loop = 0; loop < hiddenChannelSettings.Count(); loop++)
                            {
                                if (count >= OdoValues.Length)
                                {
                                    break;
                                }

                                HiddenChannelSetting ch = (HiddenChannelSetting)hiddenChannelSettings[loop];
                                try
                                {
                                    try
                                    {
                                        ch.Odometer = Convert.ToInt64(OdoValues[count]);
                                    }
                                    catch
                                    {
                                        ch.Odometer = -1;
                                    }
                                }
                                finally
                                {
                                    count++;
                                }
                            }
                        }
                    }
                }
            }
            catch { nRetCode = -1; }

            return nRetCode;
        }

        /// <summary>
        /// Gets the channel list for Odo meter count.
        /// </summary>
        /// <returns>comma separated list of the channels of the modules that have relay odometers</returns>
        private String GetChannelList4OdoMeterCount()
        {
            String strValue = "";

            //  Build Channel present Channel list for reading odo meter
            try
            {
                // Walks Modules in array order and appends each channel number, then each hidden
                // channel number, separated by commas, for example "101,102,103"; modules excluded
                // by the type and name checks contribute nothing.
                foreach (ModuleSettings setting in this.Modules)
                {
                    if (setting != null && setting.ModuleType != enumModuleType.eBuiltInComputedModule && setting.ModuleName != "34907A" && setting.ModuleName != "DAQM907A" && setting.ModuleType != enumModuleType.eInactive && setting.ModuleName != "DAQM909A" && setting.ModuleName != "34952A" && setting.ModuleType != enumModuleType.eDigitizerModule && setting.ModuleName != "SCD")
                    {
                        foreach (IChannelSettings channelSettings in setting.Channels)
                        {
                            if (strValue.Length > 0)
                            {
                                strValue += ",";
                            }

                            strValue += channelSettings.ChannelNo;
                        }

                        if (setting.HiddenChannels != null)
                        {
                            foreach (IChannelSettings channelSettings in setting.HiddenChannels)
                            {
                                if (strValue.Length > 0)
                                {
                                    strValue += ",";
                                }

                                strValue += channelSettings.ChannelNo;
                            }
                        }
                    }
                }
            }
            catch
            { return null; }

            // Returns "" when no module qualifies; an exception during the walk returns null
            // instead.
            return strValue;
        }

        /// <summary>
        /// Gets the instrument calibration date time.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int GetInstCalDateTime(ref object oInOutParam, bool queryACAL = false, String slotNo = "DMM")
        {
            int nRetCode = 0;
            String[] oQueryValue;
            DateTime oDateTime;

            String strQuery = "CAL:DATE? \n";
            String strTimeQuery = "CAL:TIME? \n";

            // With queryACAL the slot is appended to the query, so the default "DMM" gives
            // "SYST:ACAL:DATE? DMM".
            if (queryACAL)
            {
                strQuery = string.Format("SYST:ACAL:DATE? {0}\n", slotNo);
                strTimeQuery = string.Format("SYST:ACAL:TIME? {0}\n", slotNo);
            }

            oQueryValue = m_IoObject.QueryStringList(strQuery);
            string[] TimeValue = m_IoObject.QueryStringList(strTimeQuery);

            // Both replies must split into three fields. Unlike GetInstrumentTime, a parse failure
            // here is caught and reported as COMMUNICATION_ERROR, and oInOutParam is set only on
            // success.
            if (oQueryValue.Length != 3 || TimeValue.Length != 3)
            {
                nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                return nRetCode;
            }

            try
            {
                oDateTime = new DateTime(
                    Convert.ToInt32(oQueryValue[0], CultureInfo.InvariantCulture), Convert.ToInt32(oQueryValue[1], CultureInfo.InvariantCulture), Convert.ToInt32(oQueryValue[2], CultureInfo.InvariantCulture),
                     Convert.ToInt32(TimeValue[0], CultureInfo.InvariantCulture), Convert.ToInt32(TimeValue[1], CultureInfo.InvariantCulture), (int)Convert.ToDouble(TimeValue[2], CultureInfo.InvariantCulture));
                 oInOutParam = oDateTime;
            }
            catch
            {
                nRetCode = AppErrorCode.COMMUNICATION_ERROR;
            }
            

            
            return nRetCode;
        }

        /// <summary>
        /// Gets the instrument Calibrated temprature.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int GetInstrCalTemp(ref object oInOutParam, bool queryACAL = false, String slotNo = "DMM")
        {
            int nRetCode = 0;
            String strQuery = "";
            double nTempVal;

            strQuery = "CAL:TEMP? \n";
            if (queryACAL)
            {
                strQuery = string.Format("SYST:ACAL:TEMP? {0}\n", slotNo);
            }

            // The query variable is reused to hold the reply, which is parsed with
            // InvariantCulture; a parse failure returns COMMUNICATION_ERROR.
            strQuery = m_IoObject.Query(strQuery);

            try
            {
                nTempVal = Convert.ToDouble(strQuery, CultureInfo.InvariantCulture);
            }
            catch
            {
                nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                return nRetCode;
            }
            oInOutParam = nTempVal;

            return nRetCode;
        }

        /// <summary>
        /// Applies the ACAL.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int ApplyACAL(ref object oInOutParam, String slotNo = "DMM")
        {
            int nRetCode = 0;
            double dReturnVal;

            // The timeout is raised fivefold for this command, so 2000 ms becomes 10000 ms; the
            // finally block restores it on every exit path, early returns included.
            int nTmeOut = m_IoObject.TimeoutMilliseconds;

            //allow 5times of current timeout for this command to complete.
            m_IoObject.TimeoutMilliseconds = m_IoObject.TimeoutMilliseconds * 5;
            String strQuery = string.Format("SYST:ACAL? {0}\n", slotNo);
            try
            {
                // The reply must parse as an integer. 0 is success and is returned as a boxed
                // double 0.0; any other value gives ACAL_ERROR after the instrument error queue is
                // cleared.
                dReturnVal = Convert.ToInt32(m_IoObject.Query(strQuery), CultureInfo.InvariantCulture);

                if (!dReturnVal.Equals(0))
                {
                    nRetCode = AppErrorCode.ACAL_ERROR;

                    //clear the error queue, to surpress errors.
                    m_IoObject.ClearErrorQueue();

                    return nRetCode;
                }
            }
            catch
            {
                nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                return nRetCode;
            }
            finally
            {
                m_IoObject.TimeoutMilliseconds = nTmeOut;
            }

            oInOutParam = dReturnVal;

            return nRetCode;
        }

        /// <summary>
        /// Clears the hw alarm.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int ClearHWAlarm(ref object oInOutParam)
        {
            int nRetCode = 0;
            String strQuary;
            Int32 nVal;

            // The unboxing cast needs a boxed Int32. Alarms 1 to 4 are cleared one at a time, so 3
            // sends "OUTP:ALAR3:CLE"; any other value, such as 0, clears all alarms.
            nVal = (Int32)oInOutParam;

            if (nVal >= 1 && nVal <= 4)
            {
                strQuary = string.Format("OUTP:ALAR{0}:CLE\n", nVal);
            }
            else
            {
                strQuary = "OUTP:ALAR:CLE:ALL\n";
            }

            m_IoObject.Command(strQuary, true);

            return nRetCode;
        }

        /// <summary>
        /// Gets the hw alarm track mode.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int GetHWAlarmTrackMode(ref object oInOutParam)
        {
            int nRetCode = 0;
            Boolean bTrackMode = false;
            string strValue = "";

            strValue = m_IoObject.Query("OUTP:ALAR:MODE?\n");
            try
            {
                // Only the exact replies "LATC" (false) and "TRAC" (true) are accepted; anything
                // else returns COMMUNICATION_ERROR without setting oInOutParam.
                if (strValue == "LATC")
                {
                    bTrackMode = false;
                }
                else if (strValue == "TRAC")
                {
                    bTrackMode = true;
                }
                else
                {
                    nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                    return nRetCode;
                }
            }
            catch
            {
                nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                return nRetCode;
            }

            oInOutParam = bTrackMode;

            return nRetCode;
        }

        /// <summary>
        /// Sets the hw alarm track mode.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int SetHWAlarmTrackMode(object oInOutParam)
        {
            int nRetCode = 0;
            String strCommand;

            // true selects TRAC and false selects LATC, the same mapping that GetHWAlarmTrackMode
            // reads back.
            if ((Boolean)oInOutParam)
            {
                strCommand = "OUTP:ALAR:MODE TRAC\n";
            }
            else
            {
                strCommand = "OUTP:ALAR:MODE LATC\n";
            }

            m_IoObject.Command(strCommand, true);

            return nRetCode;
        }

        /// <summary>
        /// Gets the hw alarm priority.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int GetHWAlarmPriority(ref object oInOutParam)
        {
            int nRetCode = 0;
            Boolean bSlopeValue = false;

            String strValue = m_IoObject.Query("OUTP:ALAR:SLOP?\n");

            try
            {
                // NEG maps to true and POS to false; any other reply returns COMMUNICATION_ERROR
                // without setting oInOutParam.
                if (strValue == "NEG")
                {
                    bSlopeValue = true;
                }
                else if (strValue == "POS")
                {
                    bSlopeValue = false;
                }
                else
                {
                    nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                    return nRetCode;
                }
            }
            catch
            {
                nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                return nRetCode;
            }

            oInOutParam = bSlopeValue;

            return nRetCode;
        }

        /// <summary>
        /// Clears the alarm queue.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int ClearAlarmQueue(ref object oInOutParam)
        {
            int nRetCode = 0;

            // Sends *CLS, which also clears the standard status registers and error queue;
            // oInOutParam is not used.
            m_IoObject.Command("*CLS", true);

            return nRetCode;
        }

        /// <summary>
        /// Gets the hw alarm.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int GetHWAlarm(ref object oInOutParam)
        {
            int nRetCode = 0;
            String strValue = "";

            strValue = m_IoObject.Query("SYST:ALAR?");

            try
            {
                // A null or empty reply counts as a communication error; any other reply is passed
                // back unchanged as a string.
                if (strValue == null || strValue == "")
                {
                    nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                    return nRetCode;
                }
            }
            catch
            {
                nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                return nRetCode;
            }

            oInOutParam = strValue;

            return nRetCode;
        }

        /// <summary>
        /// Sets the hw alarm priority.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int SetHWAlarmPriority(object oInOutParam)
        {
            int nRetCode = 0;
            String strCommand;

            // true sends NEG and false sends POS, matching what GetHWAlarmPriority returns.
            if ((Boolean)oInOutParam)
            {
                strCommand = "OUTP:ALAR:SLOP NEG\n";
            }
            else
            {
                strCommand = "OUTP:ALAR:SLOP POS\n";
            }

            m_IoObject.Command(strCommand, true);

            return nRetCode;
        }

        /// <summary>
        /// Gets the instrument state list.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int GetInstrumentStateList(ref object oInOutParam)
        {
            int nRetCode = 0;
            InstrStateList oInstrState = new InstrStateList();
            ArrayList objStateArray = oInstrState.StateList;

            // State numbers 1 to 5 are read. For each, the first list item with that StateNo gets
            // its name with double quotes removed and a ValidState from MEM:STAT:VAL?, where 1
            // means valid. Items with other numbers are left as built.
            for (int nIndex = 1; nIndex <= 5; ++nIndex)
            {
                foreach (InstrumentStateItem objOneState in objStateArray)
                {
                    if (objOneState.StateNo == nIndex)
                    {
                        String strQuery = string.Format("MEM:STAT:NAME? {0}\n", nIndex);
                        String strStateName = m_IoObject.Query(strQuery);
                        strStateName = strStateName.Replace("\"", "");
                        objOneState.StateName = strStateName;

                        strQuery = string.Format("MEM:STAT:VAL? {0}\n", nIndex);
                        strStateName = m_IoObject.Query(strQuery);

                        try
                        {
                            if (Convert.ToInt32(strStateName) == 1)
                            {
                                objOneState.ValidState = true;
                            }
                            else
                            {
                                objOneState.ValidState = false;
                            }
                        }
                        catch
                        {
                            // A non-numeric validity reply stops the loop and returns
                            // COMMUNICATION_ERROR without handing back the partly filled list.
                            nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                            return nRetCode;
                        }

                        break;
                    }
                }
            }

            oInOutParam = oInstrState;

            return nRetCode;
        }

        /// <summary>
        /// Sets the instrument state name.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int SetInstrumentStateName(ref object oInOutParam)
        {
            int nRetCode = 0;

            InstrumentStateItem objSetState = (InstrumentStateItem)oInOutParam;

            // A null item sends nothing and counts as success, while an object of another type
            // throws on the cast above.
            if (objSetState == null)
            {
                return nRetCode;
            }

            // The name is inserted as given, so state 2 named Run gives "MEM:STAT:NAME 2,Run".
            String strQuery = string.Format("MEM:STAT:NAME {0},{1}\n", objSetState.StateNo, objSetState.StateName);

            m_IoObject.Command(strQuery, true);

            return nRetCode;
        }

        /// <summary>
        /// Recalls the instrument state.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int RecallInstrumentState(ref object oInOutParam)
        {
            int nRetCode = 0;

            InstrumentStateItem objSetState = (InstrumentStateItem)oInOutParam;

            if (objSetState == null)
            {
                return -1;
            }

            String strQuery = null;

            // StateNo 6 sends *RST and 7 sends SYSTem:PRESet instead of recalling a slot; any
            // other number becomes "*RCL n".
            if (objSetState.StateNo == 6)
            {
                strQuery = string.Format("*RST");
            }
            else if (objSetState.StateNo == 7)
            {
                strQuery = string.Format("SYSTem:PRESet");
            }
            else
            {
                strQuery = string.Format("*RCL {0}\n", objSetState.StateNo);
            }

            m_IoObject.Command(strQuery, true);
            return nRetCode;
        }

        /// <summary>
        /// Stores the instrument state.
        /// </summary>
        /// <param name="oInOutParam"></param>
        /// <returns></returns>
        private int StoreInstrumentState(ref object oInOutParam)
        {
            int nRetCode = 0;

            InstrumentStateItem objSetState = (InstrumentStateItem)oInOutParam;

            if (objSetState == null)
            {
                return -1;
            }

            // After *SAV, the slot's validity is read back and stored in the caller's item, which
            // is changed in place.
            String strQuery = string.Format("*SAV {0}\n", objSetState.StateNo);

            m_IoObject.Command(strQuery, true);

            strQuery = string.Format("MEM:STAT:VAL? {0}\n", objSetState.StateNo);
            String strStateValid = m_IoObject.Query(strQuery);

            try
            {
                if (Convert.ToInt32(strStateValid) == 1)
                {
                    objSetState.ValidState = true;
                }
                else
                {
                    objSetState.ValidState = false;
                }
            }
            catch
            {
                nRetCode = AppErrorCode.COMMUNICATION_ERROR;
                return nRetCode;
            }

            return nRetCode;
        }

        /// <summary>
        /// Gets the instrument auto Zero pettern.
        /// </summary>
        /// <param name="oAutoZeroOn">boolean output indicates the Autozero present status.</param>
        /// <returns></returns>
        private int GetAutoZero(ref object oAutoZeroOn)
        {
            int nRetCode = 0;
            try
            {
                ArrayList oQueryList = new ArrayList();
                // Starts false, so with no matching channels the result stays false.
                oAutoZeroOn = false;
                String strTempAutoZero = "", strVoltageAutoZero = "", strCurrentAutoZero = "", strResistenceAutoZero = "";

                /////Get Present Scan list
                IList<Int32> oScanList = this.ScanList;

                /////foreach modules.
                foreach (ModuleSettings oAgtModule in Modules)
                {
                    //////if module is not empty.
                    if (oAgtModule != null && oAgtModule.ActiveModuleMode &&
                        oAgtModule.ModuleType == enumModuleType.eScanModule)
                    {
                        //////foreach channel into module.
                        for (Int32 nCounter = 0; nCounter < oAgtModule.Channels.Count(); ++nCounter)
                        {
                            ///////Checks for the channels in the scanlist
                            IScanChannelSettings oAgtScanChannel = (IScanChannelSettings)oAgtModule.Channels[nCounter];
                            // Only channels of active scan modules that are also in the current
                            // scan list are grouped; on real hardware the scan list is queried
                            // live.
                            if (oScanList.Contains(oAgtScanChannel.ChannelNo))
                            {
                                //////seperate channels according to the type of sensor.
                                GetAutoZeroStrings(ref oQueryList, oAgtScanChannel, ref strTempAutoZero, ref strVoltageAutoZero, ref strCurrentAutoZero, ref strResistenceAutoZero);
                            }
                        }
                    }
                }

                ////get autozero Query  for all the sensors types selected.
                if (strTempAutoZero != "")
                {
                    oQueryList.Add(string.Format("ZERO:AUTO? (@{0})\n", strTempAutoZero));
                }

                if (strVoltageAutoZero != "")
                {
                    oQueryList.Add(string.Format("ZERO:AUTO? (@{0})\n", strVoltageAutoZero));
                }

                if (strResistenceAutoZero != "")
                {
                    oQueryList.Add(string.Format("ZERO:AUTO? (@{0})\n", strResistenceAutoZero));
                }

                if (strCurrentAutoZero != "")
                {
                    oQueryList.Add(string.Format("ZERO:AUTO? (@{0})\n", strCurrentAutoZero));
                }

                //Verify all autozero commands returned 0;oAutoZeroOn = false => one of the sensors turned of.
                //Else autoZero is on by default for all other cases.
                foreach (String strAutoZero in oQueryList)
                {
                    // Groups are queried in the order temperature, voltage, resistance, current.
                    // Any '0' character in a reply counts as off and ends the loop with false, so
                    // true needs every reply free of '0'.
                    if (m_IoObject.Query(strAutoZero).Contains('0'))
                    {
                        oAutoZeroOn = false;
                        break;
                    }
                    else
                    {
                        oAutoZeroOn = true;
                    }
                }
            }
            catch
            {
                // Any exception closes the device connection and returns -1, though m_IoObject
                // itself is kept.
                m_IoObject.Close();
                nRetCode = -1;
            }
            return nRetCode;
        }

        /// <summary>
        /// Sets the auto Zero Pettern.
        /// </summary>
        /// <param name="oAutoZeroOn">boolean gives presence of autoZero</param>
        /// <returns></returns>
        private int SetAutozero(Object oAutoZeroOn)
        {
            int nRetCode = 0;
            try
            {
                ArrayList oQueryList = new ArrayList();
                String strTempAutoZero = "", strVoltageAutoZero = "", strCurrentAutoZero = "", strResistenceAutoZero = "";

                /////Get Present Scan list
                IList<Int32> oScanList = this.ScanList;

                /////foreach modules.
                foreach (ModuleSettings oAgtModule in Modules)
                {
                    //////if module is not empty.
                    if (oAgtModule != null && oAgtModule.ActiveModuleMode && oAgtModule.ModuleType == enumModuleType.eScanModule)
                    {
                        //////foreach channel into module.
                        for (Int32 nCounter = 0; nCounter < oAgtModule.Channels.Count(); ++nCounter)
                        {
                            ///////Checks for the channels in the scanlist
                            IScanChannelSettings oAgtScanChannel = (IScanChannelSettings)oAgtModule.Channels[nCounter];
                            if (oScanList.Contains(oAgtScanChannel.ChannelNo))
                            {
                                //////seperate channels according to the type of sensor.
                                GetAutoZeroStrings(ref oQueryList, oAgtScanChannel, ref strTempAutoZero, ref strVoltageAutoZero, ref strCurrentAutoZero, ref strResistenceAutoZero);
                            }
                        }
                    }
                }

                ////Set Autozero Properties for all the sensors types.
                String strAutoZeroFlag = "ON";
                // The unboxing cast throws unless a boxed bool is passed; that exception is caught
                // below, which closes the device.
                if (!(Boolean)oAutoZeroOn)
                    strAutoZeroFlag = "OFF";

                if (strTempAutoZero != "")
                {
                    oQueryList.Add(string.Format("ZERO:AUTO {0},(@{1})\n", strAutoZeroFlag, strTempAutoZero));
                }

                if (strVoltageAutoZero != "")
                {
                    oQueryList.Add(string.Format("ZERO:AUTO {0},(@{1})\n", strAutoZeroFlag, strVoltageAutoZero));
                }

                if (strResistenceAutoZero != "")
                {
                    // Resistance channels use the RES:ZERO:AUTO form and the other groups use
                    // ZERO:AUTO; voltage channels 101 and 102 turned off give "ZERO:AUTO
                    // OFF,(@101,102)".
                    oQueryList.Add(string.Format("RES:ZERO:AUTO {0},(@{1})\n", strAutoZeroFlag, strResistenceAutoZero));
                }

                if (strCurrentAutoZero != "")
                {
                    oQueryList.Add(string.Format("ZERO:AUTO {0},(@{1})\n", strAutoZeroFlag, strCurrentAutoZero));
                }

                foreach (string strAutoZero in oQueryList)
                {
                    // Sent with Write, so no reply is read and no check is made that the setting
                    // took effect.
                    m_IoObject.Write(strAutoZero);
                }
            }
            catch
            {
                m_IoObject.Close();
                nRetCode = -1;
            }
            return nRetCode;
        }

        /// <summary>
        /// Gets the auto zero strings for all the sensors .
        /// Function to put the specific scan channels in respect to sensor type.
        /// </summary>
        /// <param name="arrDownloadStrings">Array Containing query string for all the sensor.</param>
        /// <param name="oAgtScanChannel">Device settings for the present channel.</param>
        /// <param name="strTempAutoZero">string containing the list of channels for thermocouple temp.</param>
        /// <param name="strVoltageAutoZero">string containing the list of channels for volatge.</param>
        /// <param name="strCurrentAutoZero">string containing the list of channels for current.</param>
        /// <param name="strResistenceAutoZero">string containing the list of channels for resistance.</param>
        private void GetAutoZeroStrings(ref ArrayList arrDownloadStrings, IScanChannelSettings oAgtScanChannel,
            ref String strTempAutoZero, ref String strVoltageAutoZero, ref String strCurrentAutoZero, ref String strResistenceAutoZero)
        {
            IModuleSettings oAgtModule = oAgtScanChannel.Owner;
            // Appends the channel number to the comma-separated group for its measurement type, so
            // temperature channels 101 then 103 give "101,103"; measurement types not listed are
            // ignored.
            switch (oAgtScanChannel.MeasurementType)
            {
                case enumMeasurementType.eDCCurrent:
                    if (strCurrentAutoZero == string.Empty)
                        strCurrentAutoZero = Convert.ToString(oAgtScanChannel.ChannelNo);
                    else
                        strCurrentAutoZero += "," + oAgtScanChannel.ChannelNo;
                    break;
                case enumMeasurementType.eDCVolts:
                    if (strVoltageAutoZero == string.Empty)
                        strVoltageAutoZero = Convert.ToString(oAgtScanChannel.ChannelNo);
                    else
                        strVoltageAutoZero += "," + oAgtScanChannel.ChannelNo;
                    break;
                case enumMeasurementType.eOhms2W:
                    if (strResistenceAutoZero == string.Empty)
                        strResistenceAutoZero = Convert.ToString(oAgtScanChannel.ChannelNo);
                    else
                        strResistenceAutoZero += "," + oAgtScanChannel.ChannelNo;
                    break;
                case enumMeasurementType.eTemp:
                    if (strTempAutoZero == string.Empty)
                        strTempAutoZero = Convert.ToString(oAgtScanChannel.ChannelNo);
                    else
                        strTempAutoZero += "," + oAgtScanChannel.ChannelNo;
                    break;
                case enumMeasurementType.eTempTherm:
                    if (strTempAutoZero == string.Empty)
                        strTempAutoZero = Convert.ToString(oAgtScanChannel.ChannelNo);
                    else
                        strTempAutoZero += "," + oAgtScanChannel.ChannelNo;
                    break;
                case enumMeasurementType.eTemp2WRTD:
                    // RTD channels on the module named in this check are not grouped, so their
                    // auto-zero is neither queried nor set.
                    if (oAgtModule.ModuleName != "34925A")
                    {
                        if (strTempAutoZero == string.Empty)
                            strTempAutoZero = Convert.ToString(oAgtScanChannel.ChannelNo);
                        else
                            strTempAutoZero += "," + oAgtScanChannel.ChannelNo;
                    }
                    break;
                case enumMeasurementType.eTemp4WTherm:
                    // 4-wire thermistor channels on the module named here are likewise left out.
                    if (oAgtModule.ModuleName != "34923A")
                    {
                        if (strTempAutoZero == string.Empty)
                            strTempAutoZero = Convert.ToString(oAgtScanChannel.ChannelNo);
                        else
                            strTempAutoZero += "," + oAgtScanChannel.ChannelNo;
                    }
                    break;
                case enumMeasurementType.eTemp4WRTD:
                    if (oAgtModule.ModuleName != "34925A")
                    {
                        if (strTempAutoZero == string.Empty)
                            strTempAutoZero = Convert.ToString(oAgtScanChannel.ChannelNo);
                        else
                            strTempAutoZero += "," + oAgtScanChannel.ChannelNo;
                    }
                    break;
            }
        }

        #endregion Miscellaneous I/O

        #region SimulateInitialize

        /// <summary>
        /// Gets the list of simulated modules.
        /// </summary>
        private List<String> GetSimulatedModules
        {
            get
            {
                // A list given to SetSimulatedModule takes precedence; otherwise a default list is
                // built for the model.
                if (this._simulateModules != null)
                {
                    return this._simulateModules;
                }
                else
                {
                    // using same default list for PXI and LXI to get consistent result in simulated scenario 
                    return this.GetDefaultModulesList;
                }
            }
        }

        public void SetSimulatedModule(List<string> modules)
        {
            // Stores the list as given, and passing null returns to the model defaults; it takes
            // effect at the next InitilizeSystem on a simulated device.
            this._simulateModules = modules;
        }

        private List<String> GetDefaultModulesList
        {
            get
            {
                List<String> list;

                // A new list is built on each access: three names for the two model numbers
                // compared here, eight when Is34980Model is true, and three otherwise.
                if (m_IoObject.ModelNo == "34970A" || m_IoObject.ModelNo == "34972A")
                {
                    list = new List<string>(new String[] { "34901A", "34908A", "34903A" });
                }
                else if (this.m_IoObject.Is34980Model)
                {
                    list = new List<string>(new String[] { "34921A", "34934A", "34923A-1W", "34945A", "34933A-1W", "34947A", "34941A", "34921A" });
                }
                else
                {
                    list = new List<string>(new String[] { "DAQM900A", "DAQM901A", "DAQM909A" });
                }
                
                return list;
            }
        }

        #endregion SimulateInitialize

        /// <summary>
        /// StatusSystem of the DAQ
        /// </summary>
        public IStatusSystemSettings StatusSystem
        {
            get { return _StatusSystem; }
        }

        #region IInstrumentManager

        /// <summary>
        /// Notification manager of the DAQ.
        /// </summary>
        public Object NotificationManager { get; private set; }

        #endregion

        // Events to notify hardware status
        #region Events

        public void RaiseHWStatusEvent(HWStatus oHWStatus, object NewValue = null)
        {
            // Raised on the calling thread with this DAQ as sender; with no subscriber nothing
            // happens.
            if (this.HWStatusEvent != null)
            {
                this.HWStatusEvent(this, new HWStatusEventArgs(oHWStatus, NewValue));
            }
        }

        #endregion

        #region Query 
        /// <summary>
        /// Queries the error.
        /// </summary>
        /// <param name="strErrorMessage">String error message..</param>
        public void QueryError(ref String strErrorMessage)
        {
            int dwErrorVal = 0;
            // Reads device errors until GetDeviceError returns 0, appending each text without a
            // separator to whatever strErrorMessage already holds.
            do
            {
                string strError = "";
                dwErrorVal = this.m_IoObject.GetDeviceError(ref strError);
                if (dwErrorVal != 0)
                {
                    strErrorMessage = strErrorMessage + strError;
                }
            }
            while
                (dwErrorVal != 0);
        }

        /// <summary>
        /// Query something from instrument.
        /// </summary>
        /// <param name="strQuery"> Status structure. </param>
        public string Query(string strQuery)
        {
            string strResponse = "";

            // Not taken under _DaqSyncObject, unlike Command; with no device an empty string is
            // returned.
            if (m_IoObject != null)
            {
                strResponse = m_IoObject.Query(strQuery);
            }

            return strResponse;
        }

        /// <summary>
        /// Write some command to instrument.
        /// </summary>
        /// <param name="strCommand">App commands.</param>
        /// <param name="IsCommandTriggerConfigChangeEvent">trigger Config Change Event</param>
        public void Command(String strCommand, bool IsCommandTriggerConfigChangeEvent = true)
        {
            //Changes for the BVE-9352-Defect:Serial port hangs after clicking on the soft front panel around 10 times.
            lock (_DaqSyncObject)
            {
                // With the device released, the command is dropped silently.
                if (m_IoObject != null)
                    m_IoObject.Command(strCommand, IsCommandTriggerConfigChangeEvent);
            }
        }

        /// <summary>
        /// Sends multiple commands to the instrument. The commands are expected to be complete single commands.
        /// Commands starting with '#' are skipped.
        /// </summary>
        /// <param name="listCommands">Sequence of commands to be executed.</param>
        public void WriteCommands(List<string> listCommands)
        {
            // The lock is held for the whole list, so locked calls from other threads cannot
            // interleave; the nested lock taken by Command is reentrant for the same thread.
            lock (_DaqSyncObject)
            {
                foreach (string command in listCommands)
                {
                    if (!command.StartsWith("#"))
                    {
                        this.Command(command);
                    }
                }
            }
        }

        #endregion
    }

    #endregion Datalogger Class implements IDAQ
}
