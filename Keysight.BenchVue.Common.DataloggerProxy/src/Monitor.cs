/*
 * Wraps an instrument's monitor settings: which channel is monitored, whether monitoring is on,
 * and the latest monitored value. Every accessor goes through the inherited _PropertySetter with
 * no channel number, so no channel list is appended to its commands or queries. The channel is
 * written as a "(@n)" list and read back from the first element of the parsed reply; in simulation
 * the written list carries an extra "#16" prefix. The monitored value is cut out of the reply text
 * on devices whose Is34980Model flag is set, and is parsed directly as a double otherwise.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using Keysight.BenchVue.Common.DataloggerProxy;
using System;
using System.Globalization;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class Monitor : BasicSettings, IMonitor
    {

        #region Variables
        protected readonly IDAQ _owner;

        #endregion Variables

        public Monitor(IDAQ owner, Device IoObject, SettingBlock oParentBlock
            )
            : base(IoObject, oParentBlock, "Monitor")
        {
            _owner = owner;
        }
        #region IMonitor Members

        /// <summary>
        /// Monitoring channel. In simulation the channel is sent with the "#16" prefix
        /// in front of the channel list.
        /// </summary>
        public int MonitorChannel
        {
            get
            {
                string strResponse = string.Empty;
                // -32768 is what the getter returns when the parsed reply has no elements, so
                // callers see it instead of a channel number.
                int nReturnValue = -32768;
                try
                {
                    strResponse = _PropertySetter.GetStringProperty("MonitorChannel");
                    // Only the first element of the parsed array is converted, so a reply listing
                    // several channels yields the first one.
                    string[] returnValues = ProxyHelper.ArrayFromResponse(strResponse);
                    if (returnValues != null && returnValues.Length > 0)
                    {
                        nReturnValue = System.Convert.ToInt32(returnValues[0]);
                    }
                }
                catch (Exception e)
                {
                    BenchVueLogger.Instance.Log("DAQ.DLProxy.Monitor.MonitorChannel.Get - ", e.Message + "\n" + e.StackTrace + "\nQuery response = " + strResponse + "\n");
                    // After the failure is logged the query is sent once more, so each read
                    // reaches the instrument at most twice; a second failure is logged and
                    // rethrown to the caller.
                    try
                    {
                        strResponse = _PropertySetter.GetStringProperty("MonitorChannel");
                        string[] returnValues = ProxyHelper.ArrayFromResponse(strResponse);
                        if (returnValues != null && returnValues.Length > 0)
                        {
                            nReturnValue = System.Convert.ToInt32(returnValues[0]);
                        }
                        else
                        {
                            nReturnValue = -32768;
                        }
                    }
                    catch (Exception ex)
                    {
                        BenchVueLogger.Instance.Log("DAQ.DLProxy.Monitor.MonitorChannel.Get - ", ex.Message + "\n" + ex.StackTrace + "\nQuery response = " + strResponse + "\n");
                        nReturnValue = -32768;
                        throw ex;
                    }
                }
                return nReturnValue;
            }
            set
            {
                // For value 105 this builds "(@105)", and SetStringProperty sends it after a space
                // with no channel suffix.
                string parameterString = "(@" + value.ToString() + ")";
                // In simulation the recorded text is "#16(@105)" rather than "(@105)", because
                // SetStringProperty stores exactly the value it was given.
                if (m_IoObject.IsSimulated == true)
                {
                    _PropertySetter.SetStringProperty("MonitorChannel", "#16" + parameterString);
                }
                else
                {
                    _PropertySetter.SetStringProperty("MonitorChannel", parameterString);
                }
            }
        }

        public bool MonitorMode
        {
            get
            {
                return _PropertySetter.GetBooleanProperty("MonitorMode");
            }
            set
            {
                _PropertySetter.SetBooleanProperty("MonitorMode", value);
            }
        }

        public double MonitorData
        {
            get
            {
                // On this model the reading is taken from the reply text: the part before the
                // first space is parsed, so "1.5 X" gives 1.5. A reply with no space, or with a
                // first part that does not parse, gives 0.
                if (m_IoObject.Is34980Model)
                {
                    double doubleToReturn = 0;

                    string monitorData = _PropertySetter.GetStringProperty("MonitorData", "");

                    if (monitorData.Contains(" "))
                    {
                        string[] arrayStrings = monitorData.Split(' ');

                        if (arrayStrings.Length > 1)
                        {
                            // The invariant culture keeps '.' as the decimal separator under any
                            // UI culture, and NumberStyles.Any also accepts exponent notation such
                            // as "1.5E+00".
                            double.TryParse(arrayStrings[0], NumberStyles.Any, CultureInfo.InvariantCulture, out doubleToReturn);
                        }
                    }
                    return doubleToReturn;
                }

                // Other models reply with a bare number; GetDoubleProperty turns an empty or
                // unparseable reply into 0.0.
                return _PropertySetter.GetDoubleProperty("MonitorData");
            }
            set
            {
                _PropertySetter.SetDoubleProperty("MonitorData", value);
            }
        }

        #endregion IMonitor Members
    }
}
