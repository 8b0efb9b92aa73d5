/*
 * Builds the channel model for one module slot of a DAQ instrument from that module's setting
 * block. The constructor records the module's identity and reads the InternalDMM flag and the
 * optional Digitizer flag. Init then classifies the module by slot, the instrument's DMM status,
 * those flags and the model name, and calls InitializeModuleChannels. That method fills Channels
 * according to the classification and, for scan and switch modules, builds HiddenChannels from a
 * pipe-separated property. Switch modules get a fixed channel list, chosen by model name in
 * PopulateDefaultSwitchState. Init must run after construction before ModuleType and Channels
 * carry meaningful values, because both depend on the shared _eModType and _Channels state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.BenchVue.Common.DataloggerProxy;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    /// <summary>
    /// Manage settings for the DAQ plugin.
    /// </summary>
    internal class ModuleSettings : BasicSettings, IModuleSettings
    {
        /// <summary>
        /// Owning instrument. Init reads its DMMStatus and InitializeModuleChannels reads its
        /// InstrumentName, so both values are taken through this reference at initialisation time
        /// rather than stored here.
        /// </summary>
        protected readonly IDAQ _instrument;
        /// <summary>
        /// Model name. Every comparison against it is an exact, case-sensitive string equality, and
        /// it decides the module type, the scan channel class and the switch layout.
        /// </summary>
        protected readonly string _strModuleName;
        /// <summary>
        /// Revision passed to the constructor; in this class it is only returned by ModuleRevision.
        /// </summary>
        protected string _strRevision;
        /// <summary>
        /// Null until InitializeModuleChannels assigns it. It stays null for an eInactive module.
        /// After a failed channel Init it holds the new array, with the earlier slots filled and
        /// the later slots null.
        /// </summary>
        IChannelSettings[] _Channels;
        /// <summary>
        /// Built only for scan and switch modules whose setting block has a HiddenChannels
        /// property. Otherwise it keeps its previous value, which is null on a fresh object.
        /// </summary>
        IChannelSettings[] _HiddenChannels;
        /// <summary>
        /// Set true by Init only after the channel step returns 0; it can also be written through
        /// ActiveModuleMode.
        /// </summary>
        bool _bActiveModuleMode;
        /// <summary>
        /// Slot 4 on a device whose IsBlancaModel is true selects the computed module type, and
        /// slot 0 makes digitizer channel numbering start at zero.
        /// </summary>
        protected readonly int _nSlotNo;
        /// <summary>
        /// Classification chosen by Init. InitializeModuleChannels branches on it, so it must be
        /// set before channels are built.
        /// </summary>
        protected enumModuleType _eModType;
        /// <summary>
        /// Both flags come from setting-block default values in the constructor, and Init consults
        /// them only when the instrument's DMMStatus is true.
        /// </summary>
        protected bool _IsInternalDMM;
        protected bool _IsDigitizer;

        /// <summary>
        /// Class public constructor
        /// </summary>
        /// <param name="Inst">Handle to the instrument settings interface</param>
        /// <param name="IoObject">Handle to the IO device</param>
        /// <param name="oParentBlock">Handle to the parent blok</param>
        /// <param name="ModuleName">Module Name</param>
        /// <param name="revision">Module revision</param>
        /// <param name="nSlotNo">Module slot number</param>
        public ModuleSettings(IDAQ Inst, Device IoObject, SettingBlock oParentBlock, string ModuleName, string revision, int nSlotNo) : base(IoObject, oParentBlock, ModuleName)
        {
            _instrument = Inst;
            _strModuleName = ModuleName;
            _nSlotNo = nSlotNo;
            _strRevision = revision;

            // InternalDMM is read unconditionally. Digitizer is read only if GetAllProperties
            // lists it, so a block without that property leaves _IsDigitizer false.
            // Convert.ToBoolean accepts "True" or "False" in any letter case and throws
            // FormatException on any other text, which fails construction.
            _IsInternalDMM = Convert.ToBoolean(_SettingBlock.GetProperty("InternalDMM").DefaultValue);
            _IsDigitizer = false;
            if (_SettingBlock.GetAllProperties.Contains("Digitizer"))
            {
                _IsDigitizer = Convert.ToBoolean(_SettingBlock.GetProperty("Digitizer").DefaultValue);
            }
        }

        /// <summary>
        /// Initialize module settings
        /// </summary>
        /// <returns>0 if success, error code else</returns>
        public int Init()
        {
            // The order of these tests decides the type when several apply. A slot-4 device with
            // IsBlancaModel true is eBuiltInComputedModule even if DMMStatus is true. With
            // DMMStatus true and both Digitizer and InternalDMM set, the module becomes
            // eDigitizerModule, not eScanModule. With DMMStatus false neither flag is consulted,
            // and the model name alone chooses between eInactive and eSwitchModule.
            if (this._nSlotNo == 4 && this.m_IoObject.IsBlancaModel)
            {
                this._eModType = enumModuleType.eBuiltInComputedModule;
            }
            else if (this._instrument.DMMStatus && this._IsDigitizer)
            {
                this._eModType = enumModuleType.eDigitizerModule;
            }
            else if (this._instrument.DMMStatus && this.IsInternalDMM)
            {
                this._eModType = enumModuleType.eScanModule;
            }
            else if (this._strModuleName == "34907A" || this._strModuleName == "DAQM907A" || this._strModuleName == "34952A"|| IsInActiveModule())
            {
                // Reached for 34907A, DAQM907A, 34952A and the names IsInActiveModule lists. A
                // 34952A with DMMStatus and InternalDMM both true is caught by the scan branch
                // above instead. No channels are built for this type.
                this._eModType = enumModuleType.eInactive;
            }
            else
            {
                // Every remaining model lands here, including names PopulateDefaultSwitchState
                // does not recognise; those get an empty channel array.
                this._eModType = enumModuleType.eSwitchModule;
            }

            // A channel that fails to initialise stops Init with its error code, and the module
            // is not made active.
            int nRetval = this.InitializeModuleChannels();
            if (nRetval != 0)
            {
                return nRetval;
            }
            // Reached for every type that returns 0 from the channel step, including eInactive,
            // whose channel step builds nothing and still returns 0.
            this._bActiveModuleMode = true;

            return 0;
        }

        /// <summary>
        /// Exact-match list of further model names that Init classifies as eInactive. Any other
        /// name, including null, falls to default and returns false.
        /// </summary>
        private bool IsInActiveModule()
        {
            switch(_strModuleName)
            {
                case "34934A":
                case "34939A":
                case "34941A":
                case "34942A":
                case "34945A":
                case "34946A":
                case "34947A":
                case "34950A":
                case "34951A":
                case "34959A":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Rebuilds channels for the current _eModType, so Init or a ModuleType assignment must run
        /// first. It returns 0 on success and passes on the first non-zero channel Init result
        /// unchanged. It returns -1 when any exception is caught. An eInactive type touches neither
        /// array and returns 0.
        /// </summary>
        public int InitializeModuleChannels()
        {
            int nRetval = 0;

            try
            {
                if (this._eModType == enumModuleType.eScanModule)
                {
                    // The array's runtime element type is picked by the same instrument and model
                    // test that picks the objects created below, so each store fits the array.
                    // Through array covariance, a mismatched element would throw
                    // ArrayTypeMismatchException and end in the -1 path. Example: a 34952A on a
                    // 34980A gets IDigital34980ScanChannelSettings; other models on DAQ970A,
                    // DAQ973A or 34980A get IDAQ970ScanChannelSettings; any other instrument gets
                    // IScanChannelSettings.
                    this._Channels = (this.Owner.InstrumentName.Equals("DAQ970A") || this.Owner.InstrumentName.Equals("DAQ973A") || this.Owner.InstrumentName.Equals("34980A")) ? 
                        ((this.Owner.InstrumentName.Equals("34980A") && this._strModuleName == "34952A") ? new IDigital34980ScanChannelSettings[this.MaxChannel] : new IDAQ970ScanChannelSettings[this.MaxChannel]) : new IScanChannelSettings[this.MaxChannel];

                    // MaxChannel re-reads and converts the setting on every loop test. A null
                    // value converts to 0 and yields an empty array, and non-numeric text throws
                    // FormatException. Channel names are one-based, so MaxChannel 20 yields "1"
                    // through "20".
                    for (int iCounter = 0; iCounter < this.MaxChannel; iCounter++)
                    {
                        var channel_i = (iCounter + 1).ToString();
                        ScanChannelSettings channelSettings =
                            (this.Owner.InstrumentName.Equals("DAQ970A") || this.Owner.InstrumentName.Equals("DAQ973A") || this.Owner.InstrumentName.Equals("34980A")) ?
                            ((this.Owner.InstrumentName.Equals("34980A") && this._strModuleName == "34952A") ? new Digital34980ScanChannelSettings(this, this.m_IoObject, this._SettingBlock, channel_i) : new DAQ970ScanChannelSettings(this, this.m_IoObject, this._SettingBlock, channel_i)) :
                            new ScanChannelSettings(this, this.m_IoObject, this._SettingBlock, channel_i);

                        // A non-zero result returns at once without logging, which leaves
                        // _Channels with the earlier slots filled and the rest null.
                        int nInitResult = channelSettings.Init();

                        if (nInitResult != 0)
                        {
                            return nInitResult;
                        }

                        // A channel is stored only after its Init succeeds, so no filled slot
                        // holds an uninitialised channel.
                        this._Channels[iCounter] = channelSettings;
                    }

                }
                else if (this._eModType == enumModuleType.eSwitchModule)
                {
                    // Replaces _Channels with the fixed layout for the model name; MaxChannel is
                    // not consulted for switch modules.
                    this._Channels = this.PopulateDefaultSwitchState();
                }
                else if (this._eModType == enumModuleType.eBuiltInComputedModule)
                {
                    // Uses the same one-based naming as scan channels, but these objects
                    // initialise through Initialize rather than Init.
                    this._Channels = new IComputedChannelSettings[this.MaxChannel];
                    for (int iCounter = 0; iCounter < this.MaxChannel; iCounter++)
                    {
                        string channel_i = (iCounter + 1).ToString();
                        ComputedChannelSettings channalSettings_i = new ComputedChannelSettings(this, this.m_IoObject, this._SettingBlock, channel_i);
                        int nInitResult = channalSettings_i.Initialize();

                        if (nInitResult != 0)
                        {
                            return nInitResult;
                        }

                        this._Channels[iCounter] = channalSettings_i;
                    }
                }
                else if(this._eModType == enumModuleType.eDigitizerModule)
                {
                    this._Channels = new IDigiChannelSettings[this.MaxChannel];
                    // Numbering is zero-based only in slot 0. Example: MaxChannel 4 gives "0" to
                    // "3" in slot 0 and "1" to "4" in any other slot.
                    int start_number = 1;
                    if(this._nSlotNo == 0)
                    {
                        start_number = 0;
                    }
                    for (int iCounter = 0; iCounter < this.MaxChannel; iCounter++)
                    {
                        int channel_num = iCounter + start_number;
                        string channel_i = (channel_num).ToString();
                        DigiChannelSetting channalSettings_i = new DigiChannelSetting(this, this.m_IoObject, this._SettingBlock, channel_i);
                        int nInitResult = channalSettings_i.Init();

                        if (nInitResult != 0)
                        {
                            return nInitResult;
                        }

                        this._Channels[iCounter] = channalSettings_i;
                    }
                }

                // Digitizer and computed modules skip hidden channels even when the property
                // exists.
                if (this._eModType == enumModuleType.eScanModule || this._eModType == enumModuleType.eSwitchModule)
                {
                    if (this._SettingBlock.GetAllProperties.Contains("HiddenChannels"))
                    {
                        // The default value is split on '|' and each piece is parsed with
                        // int.Parse, so "5|7" yields channels "5" and "7", and "05" becomes "5"
                        // after the round trip. An empty value or any blank or non-numeric piece
                        // throws FormatException, which ends in the -1 path after _Channels has
                        // already been built.
                        int[] channels = Array.ConvertAll(this._SettingBlock.GetProperty("HiddenChannels").DefaultValue.Split('|'), new Converter<string, int>(int.Parse));
                        if (channels != null)
                        {
                            this._HiddenChannels = new IChannelSettings[channels.Length];
                            int i = 0;
                            foreach (var ch in channels)
                            {
                                // These objects are only constructed; this method makes no Init
                                // call on them, unlike the visible channels above.
                                this._HiddenChannels[i] = new HiddenChannelSetting(this, this.m_IoObject, this._SettingBlock, ch.ToString());
                                i++;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The log line is a fixed prefix followed by the exception message and stack
                // trace; the caller sees only -1.
                string strMessage = "DAQ.cs: SetModule. - Error Occured : ";
                BenchVueLogger.Instance.LogError(strMessage + ex.Message + ex.StackTrace);
                nRetval = -1;
            }
            return nRetval;
        }

        /// <summary>
        /// Returns the instrument settings interface.
        /// </summary>
        public IDAQ Owner { get { return this._instrument; } }

        /// <summary>
        /// Returns the list of available channels for the current module.
        /// </summary>
        public IChannelSettings[] Channels { get { return this._Channels; } }

        /// <summary>
        /// Returns the list of hidden channels for the current module.
        /// </summary>
        public IChannelSettings[] HiddenChannels { get { return this._HiddenChannels; } }

        /// <summary>
        /// Returns the current module Name.
        /// </summary>
        public string ModuleName { get { return this._strModuleName; } }

        /// <summary>
        /// Returns the current module Description.
        /// </summary>
        public string ModuleDescription { get { return this._SettingBlock.GetProperty("Description").DefaultValue; } }

        /// <summary>
        /// Returns the current module HardwareRevision.
        /// </summary>
        public string ModuleRevision { get { return this._strRevision; } }

        /// <summary>
        /// Returns the current module maximum number of channels.
        /// </summary>
        public int MaxChannel { get { return Convert.ToInt32(this._SettingBlock.GetProperty("MaxChannel").DefaultValue); } }

        /// <summary>
        /// Get or set the internal multimeter status for the current module.
        /// </summary>
        public bool IsInternalDMM
        {
            get { return this._IsInternalDMM; }
            // Changing this flag after Init does not reclassify the module, because only Init
            // reads it.
            set { this._IsInternalDMM = value; }
        }
        /// <summary>
        /// Get whether the current module is digitizer.
        /// </summary>
        public bool IsDigitizer
        {
            get { return this._IsDigitizer; }
        }

        /// <summary>
        /// Returns true if the current module channels can only be scanned (Cannot be set individually).
        /// </summary>
        public bool IsOnlyScanable { get { return Convert.ToBoolean(this._SettingBlock.GetProperty("OnlyScanAble").DefaultValue); } }

        /// <summary>
        /// Returns the module slot number.
        /// </summary>
        public int SlotNo { get { return this._nSlotNo; } }

        /// <summary>
        /// Get or set the active module mode.
        /// </summary>
        public bool ActiveModuleMode
        {
            get { return this._bActiveModuleMode; }
            // Writes only the flag; the channel arrays are left as they are.
            set { this._bActiveModuleMode = value; }
        }

        /// <summary>
        /// Holds Init's classification. Assigning it does not rebuild channels on its own. A later
        /// InitializeModuleChannels call builds for the new value, and for eInactive that call
        /// keeps the previous arrays.
        /// </summary>
        public enumModuleType ModuleType
        {
            get { return _eModType; }
            set { _eModType = value; }
        }

        /// <summary>
        /// Returns the default rule switching state of the scan card module if supported.
        /// </summary>
        /// <returns>An array of rule switching channel settings</returns>
        public IChannelSettings[] PopulateDefaultSwitchState()
        {
            // Exact, case-sensitive model names map to layouts, and several names share one.
            // DAQM901A to DAQM905A, DAQM907A and DAQM908A reuse the matching 34970 layouts. 34905A
            // and 34906A share one, 34933A uses the 34931 layout and 34938A uses the 34903 layout.
            // The pairs 34922A/34924A, 34923A/34925A and 34923A-1W/34925A-1W each share one.
            // Unknown names return a non-null empty array.
            switch (this.ModuleName)
            {
                case "34901A":
                    return this.PopulateDefaultSwitchState_34970_34901();
                case "34902A":
                    return this.PopulateDefaultSwitchState_34970_34902();
                case "34903A":
                    return this.PopulateDefaultSwitchState_34970_34903();
                case "34904A":
                    return this.PopulateDefaultSwitchState_34970_34904();
                case "34905A":
                case "34906A":
                    return this.PopulateDefaultSwitchState_34970_34905();
                case "34907A":
                    return this.PopulateDefaultSwitchState_34970_34907();
                case "34908A":
                    return this.PopulateDefaultSwitchState_34970_34908();
                case "DAQM900A":
                    return this.PopulateDefaultSwitchState_DAQ970_DAQM900();
                case "DAQM901A":
                    return this.PopulateDefaultSwitchState_34970_34901();
                case "DAQM902A":
                    return this.PopulateDefaultSwitchState_34970_34902();
                case "DAQM903A":
                    return this.PopulateDefaultSwitchState_34970_34903();
                case "DAQM904A":
                    return this.PopulateDefaultSwitchState_34970_34904();
                case "DAQM905A":
                    return this.PopulateDefaultSwitchState_34970_34905();
                case "DAQM907A":
                    return this.PopulateDefaultSwitchState_34970_34907();
                case "DAQM908A":
                    return this.PopulateDefaultSwitchState_34970_34908();
                case "34931A":
                    return this.PopulateDefaultSwitchState_34980_34931();
                case "34932A":
                    return PopulateDefaultSwitchState_34980_34932();
                case "34933A":
                    return PopulateDefaultSwitchState_34980_34931();
                case "34933A-1W":
                    return PopulateDefaultSwitchState_34980_34933_1W();
                case "34938A":
                    return PopulateDefaultSwitchState_34970_34903();
                case "34922A":
                case "34924A":
                    return PopulateDefaultSwitchState_34980_34922();
                case "34921A":
                    return PopulateDefaultSwitchState_34980_34921();
                case "34937A":
                    return PopulateDefaultSwitchState_34980_34937();
                case "34923A":
                case "34925A":
                    return PopulateDefaultSwitchState_34980_34923();
                case "34923A-1W":
                case "34925A-1W":
                    return PopulateDefaultSwitchState_34980_34923_1W();
                case "DAQM910A":
                    return PopulateDefaultSwitchState_DAQ970_DAQM910();
                default:
                    return new ChannelSettings[] { };
            }
        }

        /// <summary>
        /// Get the channel settings for a DAQM900A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_DAQ970_DAQM900()
        {
            // Four entries flagged false, in the order 98, 99, 97, 96, then 1 through 20 flagged
            // true, giving 24 entries. The list order is the returned order.
            var channelSettings = new List<ISwitchSettings>();
            ISwitchSettings chSetting;
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "98", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "99", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "97", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "96", false);
            channelSettings.Add(chSetting);
            // iCounter runs 0 to 19 inclusive, and each channel is named iCounter + 1.
            for (int iCounter = 0; iCounter <= 19; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), true);
                channelSettings.Add(chSetting);
            }
            // ToArray produces an ISwitchSettings[], and returning it as IChannelSettings[] relies
            // on array covariance, so ISwitchSettings must convert to IChannelSettings. The
            // resulting _Channels array then has ISwitchSettings as its runtime element type.
            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34901A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34970_34901()
        {
            // Five entries flagged false (98, 99, 97, 96, 95), then 1 through 22 flagged true,
            // giving 27 entries; this layout is also used for DAQM901A.
            var channelSettings = new List<ISwitchSettings>();
            ISwitchSettings chSetting;
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "98", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "99", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "97", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "96", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "95", false);
            channelSettings.Add(chSetting);
            for (int iCounter = 0; iCounter <= 21; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), true);
                channelSettings.Add(chSetting);
            }
            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a DAQM910A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_DAQ970_DAQM910()
        {
            // Three entries flagged false in the order 97, 98, 99, then 1 through 20 flagged true,
            // giving 23 entries.
            var channelSettings = new List<ISwitchSettings>();
            ISwitchSettings chSetting;
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "97", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "98", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "99", false);
            channelSettings.Add(chSetting);
            for (int iCounter = 0; iCounter <= 19; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), true);
                channelSettings.Add(chSetting);
            }
            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34902A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34970_34902()
        {
            // Entries 98, 99 and 97 flagged false, then 1 through 16 flagged true, giving 19
            // entries; this layout is also used for DAQM902A.
            var channelSettings = new List<ISwitchSettings>();
            ISwitchSettings chSetting;
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "98", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "99", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "97", false);
            channelSettings.Add(chSetting);
            for (int iCounter = 0; iCounter <= 15; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), true);
                channelSettings.Add(chSetting);
            }
            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34903A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34970_34903()
        {
            // Only channels 1 through 20, all flagged true; shared by 34903A, DAQM903A and 34938A.
            var channelSettings = new List<ISwitchSettings>();
            for (int iCounter = 0; iCounter <= 19; iCounter++)
            {
                ISwitchSettings chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), true);
                channelSettings.Add(chSetting);
            }
            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34904A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34970_34904()
        {
            // Four loops of eight build two-digit numbers whose tens digit runs 1 to 4 and units
            // digit 1 to 8: 11-18, 21-28, 31-38 and 41-48. That gives 32 entries, all flagged
            // true; no number ending in 0 or 9 is produced.
            var channelSettings = new List<ISwitchSettings>();
            int iCounter = 0;
            for (iCounter = 11; iCounter <= 18; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }

            for (iCounter = 21; iCounter <= 28; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }

            for (iCounter = 31; iCounter <= 38; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }

            for (iCounter = 41; iCounter <= 48; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34905A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34970_34905()
        {
            // Entries 98 and 99 flagged false, then 11-14 and 21-24 flagged true, giving 10
            // entries; shared by 34905A, 34906A and DAQM905A.
            var channelSettings = new List<ISwitchSettings>();
            ISwitchSettings chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "98", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "99", false);
            channelSettings.Add(chSetting);

            int iCounter = 0;

            for (iCounter = 11; iCounter <= 14; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }

            for (iCounter = 21; iCounter <= 24; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }

            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34907A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34970_34907()
        {
            var channelSettings = new List<ISwitchSettings>();
            // Channel "3" is added first and flagged false, and the loop below skips iCounter 2 so
            // "3" is not added again as true. The result is 3, 98, 99, 97 flagged false, then 1,
            // 2, 4, 5 flagged true, giving 8 entries.
            ISwitchSettings chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "3", false);
            channelSettings.Add(chSetting);

            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "98", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "99", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "97", false);
            channelSettings.Add(chSetting);

            for (int iCounter = 0; iCounter < 5; iCounter++)
            {
                if (iCounter != 2)
                {
                    chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), true);
                    channelSettings.Add(chSetting);
                }
            }
            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34908A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34970_34908()
        {
            // Entries 99 then 98 flagged false, in that order, then 1 through 40 flagged true,
            // giving 42 entries.
            var channelSettings = new List<ISwitchSettings>();
            ISwitchSettings chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "99", false);
            channelSettings.Add(chSetting);
            chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, "98", false);
            channelSettings.Add(chSetting);
            for (int iCounter = 0; iCounter < 40; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), true);
                channelSettings.Add(chSetting);
            }
            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34931A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34980_34931()
        {
            // Eight loops give three-digit numbers whose hundreds digit runs 1 to 8 and last two
            // digits 01 to 08: 101-108, then 201-208, up to 801-808. That gives 64 entries, all
            // flagged true; this layout is also used for 34933A.
            var channelSettings = new List<ISwitchSettings>();

            int iCounter = 0;

            for (iCounter = 101; iCounter <= 108; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 201; iCounter <= 208; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 301; iCounter <= 308; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 401; iCounter <= 408; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 501; iCounter <= 508; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 601; iCounter <= 608; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 701; iCounter <= 708; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }


            for (iCounter = 801; iCounter <= 808; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }

            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34932A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34980_34932()
        {
            // Same pattern as the 34931 layout but with last two digits 01 to 16, from 101-116
            // through 801-816, giving 128 entries all flagged true.
            var channelSettings = new List<ISwitchSettings>();

            int iCounter = 0;

            for (iCounter = 101; iCounter <= 116; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 201; iCounter <= 216; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 301; iCounter <= 316; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 401; iCounter <= 416; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 501; iCounter <= 516; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 601; iCounter <= 616; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            for (iCounter = 701; iCounter <= 716; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }


            for (iCounter = 801; iCounter <= 816; iCounter++)
            {
                var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }
            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34921A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34980_34921()
        {
            // Entries 1 through 44 flagged true, then 911-914 and 921-924 flagged false, giving 52
            // entries.
            var channelSettings = new List<ISwitchSettings>();

            ISwitchSettings chSetting;

            for (int iCounter = 1; iCounter <= 44; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }

            for (int iCounter = 911; iCounter <= 914; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), false);
                channelSettings.Add(chSetting);
            }

            for (int iCounter = 921; iCounter <= 924; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), false);
                channelSettings.Add(chSetting);
            }


            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34922A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34980_34922()
        {
            // Like the 34921 layout but with 1 through 70 flagged true first, giving 78 entries;
            // shared by 34922A and 34924A.
            var channelSettings = new List<ISwitchSettings>();

            ISwitchSettings chSetting;

            for (int iCounter = 1; iCounter <= 70; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), true);
                channelSettings.Add(chSetting);
            }

            for (int iCounter = 911; iCounter <= 914; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), false);
                channelSettings.Add(chSetting);
            }

            for (int iCounter = 921; iCounter <= 924; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, iCounter.ToString(), false);
                channelSettings.Add(chSetting);
            }


            return channelSettings.ToArray();
        }





        /// <summary>
        /// Get the channel settings for a 34923A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34980_34923()
        {
            // Each counter runs one below its channel number: iCounter 910-913 yields 911-914 and
            // 920-923 yields 921-924, all flagged false. Then 1 through 40 follow flagged true,
            // giving 48 entries. Here the false entries come first, unlike the 34921 and 34922
            // layouts.
            var channelSettings = new List<ISwitchSettings>();
            ISwitchSettings chSetting = null;
            for (int iCounter = 910; iCounter < 914; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter+1).ToString(), false);
                channelSettings.Add(chSetting);
            }

            for (int iCounter = 920; iCounter < 924; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), false);
                channelSettings.Add(chSetting);
            }

            for (int iCounter = 0; iCounter < 40; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), true);
                channelSettings.Add(chSetting);
            }
            return channelSettings.ToArray();
        }

        /// <summary>
        /// Get the channel settings for a 34923A-1W module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34980_34923_1W()
        {
            // Same as the 34923 layout except the true range runs 1 through 80, giving 88 entries.
            var channelSettings = new List<ISwitchSettings>();
            ISwitchSettings chSetting = null;
            for (int iCounter = 910; iCounter < 914; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), false);
                channelSettings.Add(chSetting);
            }

            for (int iCounter = 920; iCounter < 924; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), false);
                channelSettings.Add(chSetting);
            }

            for (int iCounter = 0; iCounter < 80; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), true);
                channelSettings.Add(chSetting);
            }
            return channelSettings.ToArray();
        }
        /// <summary>
        /// Get the channel settings for a 34933A-1W module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34980_34933_1W()
        {
            // The outer loop adds 10, 20, 30 and 40 to the ranges 101-108, 201-208, 301-308 and
            // 401-408. The first pass yields 111-118, 211-218, 311-318 and 411-418, and the second
            // yields 121-128 and so on. That gives 128 entries, all flagged true.
            var channelSettings = new List<ISwitchSettings>();
            int iCounter = 0;
            for (int jCounter = 10; jCounter <= 40; jCounter += 10)
            {
                for (iCounter = 101; iCounter <= 108; iCounter++)
                {
                    var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + jCounter).ToString(), true);
                    channelSettings.Add(chSetting);
                }

                for (iCounter = 201; iCounter <= 208; iCounter++)
                {
                    var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + jCounter).ToString(), true);
                    channelSettings.Add(chSetting);
                }

                for (iCounter = 301; iCounter <= 308; iCounter++)
                {
                    var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + jCounter).ToString(), true);
                    channelSettings.Add(chSetting);
                }

                for (iCounter = 401; iCounter <= 408; iCounter++)
                {
                    var chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + jCounter).ToString(), true);
                    channelSettings.Add(chSetting);
                }
            }
            // Without this sort the list would follow pass order (111-118, 211-218, ...). Sorting
            // by ChannelNo gives 111-118, 121-128, 131-138, 141-148, then 211-218 and so on. Every
            // number has three digits, so the order is the same whether ChannelNo compares as text
            // or as a number.
            return channelSettings.OrderBy(order => order.ChannelNo).ToArray();
        }


        /// <summary>
        /// Get the channel settings for a 34937A module
        /// </summary>
        /// <returns>An array of channel setting</returns>
        IChannelSettings[] PopulateDefaultSwitchState_34980_34937()
        {
            // Channels 1 through 32, all flagged true, giving 32 entries.
            var  channelSettings = new List<ISwitchSettings>();
            ISwitchSettings chSetting = null;
            for (int iCounter = 0; iCounter < 32; iCounter++)
            {
                chSetting = new SwitchChannelSettings(this, this.m_IoObject, this._SettingBlock, (iCounter + 1).ToString(), true);
                channelSettings.Add(chSetting);
            }
            return channelSettings.ToArray();
        }
    }
}
