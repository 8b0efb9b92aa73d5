/*
 * Wraps per-channel scan settings for a data-acquisition instrument, reading and writing each
 * setting by name through _PropertySetter keyed by the channel's ID or number. A base class maps a
 * channel label to and from its quoted instrument form. A switch subclass adds close/open control
 * and hides labels on switches that are not normal. A digital subclass decides whether a channel
 * belongs to a port group started by an earlier channel, by walking back through the module's
 * channel list. A computed-channel subclass parses the instrument's expression string into an
 * operand list and an expression type, and re-reads that expression after applying a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    class SwitchChannelSettings : DAQ970ScanChannelSettings, ISwitchSettings
    {
        /// <summary>
        /// Fixed at construction; when false the channel exposes no label (see ChannelLabel below).
        /// </summary>
        readonly bool _bIsNormalSwitch;

        public SwitchChannelSettings(IModuleSettings module, Device IoObject, SettingBlock oParentBlock, string ChannelName, bool bIsNormalSwitch)
            : base(module, IoObject, oParentBlock, ChannelName)
        {
            _bIsNormalSwitch = bIsNormalSwitch;
        }

        #region ISwitchSettings Members

        public bool IsNormalSwitch
        {
            get { return _bIsNormalSwitch; }
        }
        /// <summary>
        /// Get/Set the Closed State of the current switch channel
        /// </summary>
        public bool IsClosed
        {
            get
            {
                // Reads the SwitchClose setting for this channel ID and turns its text reply into
                // a bool through DAQUtility.GetBoolState.
                return DAQUtility.GetBoolState(_PropertySetter.GetStringProperty("SwitchClose", "", _nChannelID));
            }
            set
            {
                // Closing and opening are two separate settings, each sent with the channel
                // wrapped as a list, so ID 101 gives "(@101)". The index slot gets 0 rather than
                // the channel ID the getter uses.
                if (value == true)
                {
                    _PropertySetter.SetStringProperty("SwitchClose", "(@" + _nChannelID + ")", 0, false, true);
                }
                else
                {
                    _PropertySetter.SetStringProperty("SwitchOpen", "(@" + _nChannelID + ")", 0, false, true);
                }
            }
        }
        public override string ChannelLabel
        {
            get
            {
                // Channels that are not normal switches report an empty label and drop any set, so
                // only normal switches read or write ChannelName.
                if (_bIsNormalSwitch)
                {
                    return base.ChannelLabel;
                }
                return "";
            }
            set
            {
                if (_bIsNormalSwitch)
                {
                    base.ChannelLabel = value;
                }
            }
        }

        #endregion ISwitchSettings Members
    }//Class SwitchChannelSettings


    class DAQ970ScanChannelSettings : ScanChannelSettings, IDAQ970ScanChannelSettings
    {

        public DAQ970ScanChannelSettings(
            IModuleSettings module,
            Device IoObject,
            SettingBlock oParentBlock,
            string ChannelName)
            : base(module, IoObject, oParentBlock, ChannelName)
        {
        }

        public virtual string ChannelLabel
        {
            get
            {
                // The instrument returns the name in quotes. Doubled quotes are removed as pairs
                // first, then any single ones, so a stored quoted Temp comes back as Temp and an
                // embedded doubled quote vanishes entirely.
                string sName = System.Text.RegularExpressions.Regex.Replace(_PropertySetter.GetStringProperty("ChannelName", "", _nChannelID), "\"\"", "");
                return System.Text.RegularExpressions.Regex.Replace(sName, "\"", "");
            }
            set
            {
                // Wraps the label in double quotes so it is sent as one quoted string; the getter
                // strips them again.
                string strChannelName = "\"" + value.ToString() + "\"";
                _PropertySetter.SetStringProperty("ChannelName", strChannelName, _nChannelID, false, true);
            }
        }
    }//Class DAQ970ScanChannelSettings

    class Digital34980ScanChannelSettings : DAQ970ScanChannelSettings, IDigital34980ScanChannelSettings
    {
        /// <summary>
        /// -1 means not grouped; otherwise it holds the channel number this one is grouped with, as
        /// set by IsGrouped.
        /// </summary>
        int _nGroupedChannelNo;

        public Digital34980ScanChannelSettings(
            IModuleSettings module,
            Device IoObject,
            SettingBlock oParentBlock,
            string ChannelName)
            : base(module, IoObject, oParentBlock, ChannelName)
        {
            _nGroupedChannelNo = -1;
        }

        /// <summary>
        /// Init
        /// </summary>
        public override int Init()
        {
            // Returns OK on every path, including when there is no setting block and when the
            // module is not an internal DMM, in which case nothing is initialized.
            int nRet = (int)enumErrorCode.OK;
            if (_SettingBlock == null)
                return nRet;

            // just init them for internal dmm cards
            if (_module.IsInternalDMM == true)
            {
                // The bool result is discarded; what matters is the _nGroupedChannelNo it leaves
                // before the measurement block is set up.
                IsGrouped();

                // Initialize MeasurmentType
                SetMeasurmentBlock(MeasurementType);

                AddSuportedFunctions();

                // Scaling and alarm initialization
                initScaleAlarm();
            }

            return nRet;
        }

        private bool IsGrouped()
        {
            // Cleared first so every early false return leaves the channel ungrouped.
            _nGroupedChannelNo = -1;
            // The first channel of each block of ChannelFormat_ID_Base numbers cannot be grouped:
            // with a base of 100, channel 101 gives 100 % 100 == 0.
            if (((this.ChannelNo - 1) % Owner.Owner.ChannelFormat_ID_Base) == 0)
                return false;

            // Fetches the previous channel by zero-based position within the block: for channel
            // 103 with base 100, (103 - 2) % 100 = 1, the entry for 102. A previous channel that
            // is not digital, or whose measurement is neither a Digital34980Read nor a
            // Digital34980Write, ends grouping here.
            IDigital34980ScanChannelSettings TryGet = _module.Channels[(this.ChannelNo - 2) % Owner.Owner.ChannelFormat_ID_Base] as IDigital34980ScanChannelSettings;
            if (TryGet == null)
                return false;

            enumDigitalPortWidth PWidth;
            Digital34980Read TryRead = TryGet.Measurement as Digital34980Read;
            if (TryRead != null)
                PWidth = TryRead.PortWidth;
            else
            {
                Digital34980Write TryWrite = TryGet.Measurement as Digital34980Write;
                if (TryWrite == null) return false;
                PWidth = TryWrite.PortWidth;
            }
            return CheckGroupedChannel(TryGet, PWidth);
        }

        private bool CheckGroupedChannel(IDigital34980ScanChannelSettings digitalChannel, enumDigitalPortWidth pWidth)
        {
            // Reading GroupedChannelNo on the previous channel runs its own IsGrouped, so each
            // call walks back channel by channel toward the start of the block. A -1 there means
            // the previous channel starts its own port; unless its width is eByte, this channel is
            // grouped with it.
            if (digitalChannel.GroupedChannelNo == -1)
            {
                //single bit mode
                if (pWidth == enumDigitalPortWidth.eByte)
                    return false;
                _nGroupedChannelNo = digitalChannel.ChannelNo;
            }
            else
            {
                //grouped mode
                IDigital34980ScanChannelSettings Grouped = _module.Channels[(digitalChannel.GroupedChannelNo - 1) % Owner.Owner.ChannelFormat_ID_Base] as IDigital34980ScanChannelSettings;
                if (Grouped == null) return false;
                int i = 1;
                Digital34980Read TryRead = Grouped.Measurement as Digital34980Read;
                if (TryRead != null)
                    i = (int)(TryRead.PortWidth);
                else
                {
                    Digital34980Write TryWrite = Grouped.Measurement as Digital34980Write;
                    if (TryWrite == null) return false;
                    i = (int)(TryWrite.PortWidth);
                }
                // This channel joins only if it falls inside that span: a head at 101 spanning 2
                // covers 101 and 102, so for 103, 101 + 2 - 1 = 102 < 103 and the channel stays
                // ungrouped.
                if (Grouped.ChannelNo + i - 1 < this.ChannelNo) return false;

                _nGroupedChannelNo = digitalChannel.GroupedChannelNo;
            }
            return true;
        }

        public int GroupedChannelNo
        {
            // Recomputed on each read rather than cached, so it follows changes to the
            // measurements of earlier channels.
            get { IsGrouped(); return _nGroupedChannelNo; }

        }
    }//Class Digital34980ScanChannelSettings

    class ComputedChannelSettings : DAQ970ScanChannelSettings, IComputedChannelSettings
    {
        //ArgList without interpolate or WeightedAverage calculation (can be used for GET/SET CompundComputedChannels)
        List<string> _channelIDArgs;

        //ArgList with interpolated and/or WeightedAverage calculation (can be used for backend property SET only)
        List<string> _argsList;

        //ComputedExpression property
        enumComputedExpression _computedExpression;

        public ComputedChannelSettings(IModuleSettings module, Device IoObject, SettingBlock oParentBlock, string ChannelName)
            : base(module, IoObject, oParentBlock, ChannelName)
        {
            // Starts with an empty operand list and eADD; _channelIDArgs stays null until
            // ChannelIDArgs or GetExpression assigns it.
            _argsList = new List<string>();
            _computedExpression = enumComputedExpression.eADD;
        }
        /// <summary>
        /// Gets a List of the ID numbers of the channels used in a computed channel expression
        /// </summary>
        /// <remarks> Does NOT contain calculation IDs like INTERPOLATE and WEIGHTED AVERAGE</remarks>
        public List<string> ChannelIDArgs
        {
            get
            {
                // For ePOLY and ePOWER only the first argument is a channel ID, so a new
                // one-element list is built when there are at least two arguments. With one or
                // none, whatever list an earlier call or GetExpression left is returned as is.
                if (_computedExpression == enumComputedExpression.ePOLY ||
                    _computedExpression == enumComputedExpression.ePOWER)
                {
                    if (ArgsList.Count > 1)
                    {
                        _channelIDArgs = new List<string>();
                        _channelIDArgs.Add(ArgsList[0]);
                    }
                }
                else
                {
                    // For all other expressions the same list instance as ArgsList is returned, so
                    // changes made through either are seen by both.
                    _channelIDArgs = _argsList;
                }
                return _channelIDArgs;
            }
        }

        /// <summary>
        /// Gets a List that contains the IDs of the channels used in computed channel expression, along with mathematical operators
        /// </summary>
        public List<string> ArgsList
        {
            get
            {
                return _argsList;
            }
        }

        /// <summary>
        /// Gets the enumeration of the computed channel type, if any
        /// </summary>
        public enumComputedExpression ComputedExpression
        {
            get
            {
                return _computedExpression;
            }
        }

        /// <summary>
        /// Initialize the Computed Channels
        /// </summary>
        /// <returns>Returns with the error code.</returns>
        public int Initialize()
        {
            int nRetVal = (int)enumErrorCode.OK;

            // Scaling and alarms are set up only after the expression has been read.
            nRetVal = GetExpression(); // set._argsList, _computedExpression	
            if (nRetVal != (int)enumErrorCode.OK)
                return nRetVal;

            initScaleAlarm();
            return nRetVal;
        }

        /// <summary>
        /// Sets the Channel Expression on the current Computed Channel
        /// </summary>
        /// <param name="ComputedExpression">enumComputedExpression that represent the computed operation</param>
        /// <param name="ArgsList">Channel Operands in the Computed Expression</param>
        public void ApplyExpression(enumComputedExpression ComputedExpression, List<string> ArgsList)
        {
            // Nothing is sent for modules that are not internal DMMs.
            if (_module.IsInternalDMM == true)
            {
                try
                {
                    _PropertySetter.SetExpressionProperty(ComputedExpression, ArgsList, ChannelNo);
                    // Re-reads after writing so ArgsList and ComputedExpression reflect what the
                    // instrument reports rather than the arguments passed in.
                    GetExpression();
                }
                catch (Exception)
                {
                    // On failure the cached state is resynced from the instrument before the
                    // original exception is rethrown.
                    GetExpression();
                    throw;
                }
            }
        }
        /// <summary>
        /// Gets the Expression for the specified ComputedChannel.
        /// </summary>
        /// <returns>Error Code</returns>
        public int GetExpression()
        {
            // Every return in this method yields OK; failures reach callers only as exceptions.
            int nRetVal = (int)enumErrorCode.OK;
            // Without a setting block, or for a module that is not an internal DMM, the cached
            // lists and expression are left untouched.
            if (_SettingBlock == null)
                return nRetVal;

            String strValue = string.Empty;

            if (_module.IsInternalDMM == true)
            {
                strValue = _PropertySetter.GetExpressionProperty(ChannelNo);

                // Both lists are replaced rather than cleared. A list handed out earlier through
                // ArgsList or ChannelIDArgs keeps its old contents. The expression starts again
                // from its default, so a reply with no calculation does not keep the old one.
                _channelIDArgs = new List<string>();
                _argsList = new List<string>();
                _computedExpression = enumComputedExpression.eADD;
                // A simulated device gets a fixed eADD expression over channel 101 twice, whatever
                // the read returned.
                if (m_IoObject.IsSimulated == true)
                {
                    _computedExpression = enumComputedExpression.eADD;
                    _argsList.Add("101");
                    _argsList.Add("101");
                    return nRetVal;
                }
                // An empty reply leaves both lists empty with eADD.
                if (strValue != string.Empty)
                {
                    //just use the expression to figure out the computed expression
                    string[] strTemp = strValue.Split('(', ')');
                    // Splitting on both parentheses breaks the reply into tokens: "(@101)+(@102)"
                    // gives "", "@101", "+", "@102" and "".
                    foreach (string st in strTemp)
                    {
                        //remove empty case
                        if (st == string.Empty)
                            continue;

                        //normal: (@101)
                        if (st.StartsWith("@") == true && st.Length > 1)
                        {
                            // A single operand without a comma, such as @101, splits on @ into
                            // exactly two parts and its second part is added. A range like
                            // @101:105 is added as one argument, unexpanded.
                            if (!st.Contains(","))
                            {
                                string[] SubST = st.Split('@');

                                if (SubST.Count() == 2)
                                    _argsList.Add(SubST[1]);
                                else
                                {
                                    //INTERPOLATE AND WEIGHTEDAVG
                                    int i = SubST[1].Length;
                                    // A token with a second @, for example @101x@102 where x is a
                                    // one-character operator, is read as operand 101, the
                                    // expression whose enum description is x, and operand 102.
                                    // Parts between the first and last @ beyond those are not
                                    // used.
                                    string nextStr = SubST[1].Substring(i - 1);
                                    _argsList.Add(SubST[1].Substring(0, i - 1));
                                    _computedExpression =
                                        (enumComputedExpression)EnumHelper.GetValueFromEnumDescription(typeof(enumComputedExpression), nextStr);
                                    _argsList.Add(SubST[SubST.Count() - 1]);
                                }

                            }
                            else // for case (@3:6)
                            {
                                // A comma list such as @101,102 is split on @ and commas, and each
                                // non-empty part is added in order.
                                string[] sArray = st.Split('@', ',');
                                foreach (string str in sArray)
                                {
                                    if (str == string.Empty)
                                        continue;
                                    _argsList.Add(str);
                                }
                            }
                        }
                        //inverse: 1/(@101); the operand is added by the "@" branch above
                        else if (st.StartsWith("1/") == true)
                        {
                            _computedExpression = enumComputedExpression.eFRACTION;
                        }
                        else //normal calculation
                        {
                            try
                            {
                                // Any other token is matched against the enum descriptions. A
                                // token that matches none is ignored, and the expression keeps its
                                // current value.
                                _computedExpression =
                                    (enumComputedExpression)EnumHelper.GetValueFromEnumDescription(typeof(enumComputedExpression), st);
                            }
                            catch { }
                        }
                    }
                }

            }
            return nRetVal;
        }
    }//Class ComputedChannelSettings
}
