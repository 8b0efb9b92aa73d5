/*
 * Turns typed property reads and writes into instrument query and command strings, using a
 * SettingBlock that gives each property name its command text, query text and default value.
 * Getters look the property up, fill the query template with the channel number when it is
 * nonzero, send it through the Device and convert the reply. Setters append the formatted value
 * and, for a nonzero channel, a "(@n)" list before sending. When the Device is simulated, setters
 * record the written text in a table keyed by block name and property name, and getters return
 * that text or the default instead of the reply; the enum and expression setters then send nothing
 * at all. Most methods raise BenchVueException when the name is not in the block.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;
using Keysight.BenchVue.Common.TypeSystem;
using Keysight.BenchVue.Common.TypeSystem.DAQ;
using System.Collections.Generic;
using System.Globalization;
using System;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    internal class PropertySetter
    {
        #region Variables
        /// <summary>
        /// The device that takes every query and command; its IsSimulated and model flags are read
        /// again on each call.
        /// </summary>
        protected Device m_IoObject;
        /// <summary>
        /// Supplies the command, query and default text for each property name, and its Name is the
        /// outer key of the simulation table.
        /// </summary>
        protected readonly SettingBlock _SettingBlock;
        /// <summary>
        /// Holds simulated values as text, keyed first by block name and then by property name; the
        /// block never changes, so the outer dictionary holds at most one entry.
        /// </summary>
        protected readonly Dictionary<string, Dictionary<string, string>> _SimulationState;
        /// <summary>
        /// Serializes access to _SimulationState. Only the two simulation helpers take this lock,
        /// and instrument I/O is not done under it.
        /// </summary>
        private readonly object _lockObj = new object();
        #endregion Variables

        public PropertySetter(Device IoObject, SettingBlock oBlock)
        {
            m_IoObject = IoObject;
            _SettingBlock = oBlock;
            _SimulationState = new Dictionary<string, Dictionary<string, string>>();
        }

        #region Public Methods

        public void ExecuteProperty(string PropertyName, string parameter = "", bool bShouldQueryError = false, bool bShouldWaitForOpc = false)
        {
            // The property's command text is sent as is, or followed by a space and the parameter.
            // For example, command "X" and parameter "1" send "X 1". No simulated state is
            // recorded here.
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);

            if (oProperty != null)
            {
                string strCommand;
                if (parameter != null && parameter != "")
                {
                    strCommand = oProperty.CommandString + " " + parameter;
                }
                else
                {
                    strCommand = oProperty.CommandString;
                }

                // Nothing is sent when both the stored command and the parameter are empty.
                if ((strCommand != null) && (strCommand != ""))
                {
                    m_IoObject.Command(strCommand);
                }
            }
            else
            {
                throw new BenchVueException("hello");
            }
        }

        public bool GetBooleanProperty(string PropertyName, int nChannelID = 0)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {
                string strquery = oProperty.QueryString;
                // String.Format replaces the template's {0} with the channel number. Channel 0
                // sends the template exactly as stored, so the template has to suit that form too.
                if (nChannelID != 0)
                {
                    strquery = String.Format(strquery, nChannelID);
                }
                string strReturn = m_IoObject.Query(strquery);

                // The query still reaches the device in simulation, but its reply is replaced by
                // the recorded value or the property default.
                if (m_IoObject.IsSimulated == true)
                {
                    strReturn = GetSimulatedState(oProperty);
                }
                bool boolReturn = false;
                // An empty or null reply reads as false. Any other text is interpreted by
                // DAQUtility.GetBoolState.
                if (strReturn != "" && strReturn != null)
                {
                    boolReturn = DAQUtility.GetBoolState(strReturn);
                }
                return boolReturn;
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        public void SetBooleanProperty(string PropertyName, bool NewValue, int nChannelID = 0)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {
                // The bool is rendered by DAQUtility.GetBoolState. A nonzero channel appends ",
                // (@n)", so channel 5 gives "<command> <state>, (@5)".
                string strCommand = oProperty.CommandString + " " + DAQUtility.GetBoolState(NewValue);
                if (nChannelID != 0)
                {
                    strCommand = strCommand + ", " + "(@" + nChannelID + ")";
                }
                m_IoObject.Command(strCommand);
                // The simulated state records the same rendered text that was placed in the
                // command.
                if (m_IoObject.IsSimulated == true)
                {
                    SetSimulatedState(oProperty, DAQUtility.GetBoolState(NewValue));
                }
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        public double GetDoubleProperty(string PropertyName, int nChannelID = 0)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {
                string strquery = oProperty.QueryString;
                if (nChannelID != 0)
                {
                    strquery = String.Format(strquery, nChannelID);
                }

                string strReturn = m_IoObject.Query(strquery);

                if (m_IoObject.IsSimulated == true)
                {
                    strReturn = GetSimulatedState(oProperty);
                }

                // An empty or unparseable reply gives 0.0, so a failed read looks the same as a
                // real zero. The invariant culture makes "1.5E+01" read as 15 under any UI
                // culture.
                double dblReturn = 0.0;
                if (strReturn != "")
                {
                    try
                    {
                        dblReturn = Convert.ToDouble(strReturn, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        dblReturn = 0.0;
                    }
                }
                return dblReturn;
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        public void SetDoubleProperty(string PropertyName, double NewValue, int nChannelID = 0)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {
                // The value is formatted with the invariant culture, so 0.25 goes out as "0.25"
                // even when the current culture uses a decimal comma.
                string strCommand = oProperty.CommandString + " " + NewValue.ToString(CultureInfo.InvariantCulture);
                if (nChannelID != 0)
                {
                    strCommand = strCommand + ", " + "(@" + nChannelID + ")";
                }

                m_IoObject.Command(strCommand);
                if (m_IoObject.IsSimulated == true)
                {
                    SetSimulatedState(oProperty, NewValue.ToString(CultureInfo.InvariantCulture));
                }
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        /// <summary>
        /// The float is widened to double and takes the double path. The command therefore carries
        /// the double's text, which can show more digits than the float was written with, because
        /// 0.1f is not exactly 0.1.
        /// </summary>
        public void SetSingleProperty(string PropertyName, float NewValue, int nChannelID = 0)
        {
            SetDoubleProperty(PropertyName, NewValue, nChannelID);
        }

        public float GetSingleProperty(string PropertyName, int nChannelID = 0)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {

                string strquery = oProperty.QueryString;
                if (nChannelID != 0)
                {
                    strquery = String.Format(strquery, nChannelID);
                }

                string strReturn = m_IoObject.Query(strquery);

                if (m_IoObject.IsSimulated == true)
                {
                    strReturn = GetSimulatedState(oProperty);
                }

                // This follows the same rules as GetDoubleProperty: an empty or unparseable reply
                // gives 0.0f.
                float dblReturn = 0.0f;
                if (strReturn != "")
                {
                    try
                    {
                        dblReturn = Convert.ToSingle(strReturn, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        dblReturn = 0.0f;
                    }
                }
                return dblReturn;
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        /// <summary>
        /// Reads a channel's math expression from the block's "MathExpression" property. With no
        /// query string it uses the stored default, and in simulation the recorded text replaces
        /// either one. Unlike the other getters, it returns "" instead of throwing when the
        /// property is missing.
        /// </summary>
        public string GetExpressionProperty(int nChannelID)
        {
            string strReturn = "";
            SettingProperty oProperty = _SettingBlock.GetProperty("MathExpression");
            if (oProperty != null)
            {
                if (String.IsNullOrEmpty(oProperty.QueryString) == false)
                {
                    string strquery = oProperty.QueryString;
                    if (nChannelID != 0)
                    {
                        strquery = String.Format(strquery, nChannelID);
                    }
                    strReturn = m_IoObject.Query(strquery);
                }
                else
                {
                    strReturn = oProperty.DefaultValue;
                }

                if (m_IoObject.IsSimulated == true)
                {
                    strReturn = GetSimulatedState(oProperty);
                }
            }
            return strReturn;
        }

        public void SetExpressionProperty(enumComputedExpression ComputedExpression, List<string> argList, int nChannelID)
        {
            // The enum member's description names the block property whose command template
            // belongs to that operation.
            SettingProperty oProperty = _SettingBlock.GetProperty(ComputedExpression.GetEnumDescription());
            if (oProperty != null)
            {
                string strCommand = "";
                if (String.IsNullOrEmpty(oProperty.CommandString) == false)
                {
                    switch (ComputedExpression)
                    {
                        // The four operations eADD through eDIVIDE, and ePOWER below, fill {0} and
                        // {1} with the first two arguments and {2} with the channel. argList needs
                        // at least two entries, or indexing throws ArgumentOutOfRangeException.
                        case enumComputedExpression.eADD:
                        case enumComputedExpression.eSUBSTRACT:
                        case enumComputedExpression.eMULTIPLY:
                        case enumComputedExpression.eDIVIDE:
                            strCommand = String.Format(oProperty.CommandString, argList[0].ToString(), argList[1].ToString(), nChannelID.ToString());
                            break;
                        // eSQRT uses one argument in {0} and the channel in {1}.
                        case enumComputedExpression.eSQRT:
                            strCommand = String.Format(oProperty.CommandString, argList[0].ToString(), nChannelID.ToString());
                            break;
                        case enumComputedExpression.ePOWER:
                            strCommand = String.Format(oProperty.CommandString, argList[0].ToString(), argList[1].ToString(), nChannelID.ToString());
                            break;
                        case enumComputedExpression.ePOLY:
                        case enumComputedExpression.eMAX:
                        case enumComputedExpression.eMIN:
                        case enumComputedExpression.eSDEV:
                        case enumComputedExpression.eAVG:
                            {
                                // The list operations join every argument with commas into {0} and
                                // put the channel in {1}. An empty list leaves strCommand empty.
                                String strArgs = GenerateExpressionArgParam(argList);
                                if (strArgs != string.Empty)
                                    strCommand = String.Format(oProperty.CommandString, strArgs, nChannelID.ToString());
                            }
                            break;
                    }
                }
                // In simulation the finished command text is recorded under "MathExpression", the
                // property GetExpressionProperty reads, so reading it back returns the whole
                // command. Only a real device is sent the command.
                if (m_IoObject.IsSimulated == true)
                {
                    oProperty = _SettingBlock.GetProperty("MathExpression");
                    SetSimulatedState(oProperty, strCommand);
                }
                else
                {
                    m_IoObject.Command(strCommand);
                }
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        /// <summary>
        /// Joins the arguments with commas and no spaces, so ["a","b","c"] gives "a,b,c" and an
        /// empty list gives an empty string.
        /// </summary>
        private string GenerateExpressionArgParam(List<string> argList)
        {
            string strArgParam = string.Empty;

            if (argList.Count == 0)
            {
                return string.Empty;
            }

            if (argList.Count > 0)
            {
                strArgParam = argList[0];
            }

            for (int index = 1; index < argList.Count; index++)
            {
                strArgParam = strArgParam + "," + argList[index];

            }

            return strArgParam;
        }

        /// <summary>
        /// Maps the reply text to a member of enumType, trying the enum descriptions first and then
        /// the member names. It returns null when neither matches.
        /// </summary>
        public object GetEnumProperty(string PropertyName, Type enumType, int nChannelID = 0)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {
                string strReturn = "";
                // With no query string nothing is sent, and the property's default text is parsed
                // instead.
                if (String.IsNullOrEmpty(oProperty.QueryString) == false)
                {
                    string strquery = oProperty.QueryString;
                    if (nChannelID != 0)
                    {
                        strquery = String.Format(strquery, nChannelID);
                    }
                    strReturn = m_IoObject.Query(strquery);
                }
                else
                {
                    strReturn = oProperty.DefaultValue;
                }

                if (m_IoObject.IsSimulated == true)
                {
                    strReturn = GetSimulatedState(oProperty);
                }

                object enumReturn = null;
                int i;
                if (strReturn != "")
                {
                    try
                    {
                        string strReturnActual = strReturn;
                        // Channel-list replies return a value whatever enumType was asked for.
                        // "(@)" gives enumMeasurementType.eNONE, and a single number such as
                        // "(@105)" trims to "105" and gives enumTriggerSource.SlaveChan. A list
                        // such as "(@101,102)" fails the int parse and falls through.
                        if (strReturn == "(@)")
                        {
                            return enumMeasurementType.eNONE;
                        }
                        else if (strReturn.Contains("@") && int.TryParse(strReturn.Trim(new char[] { '(', '@', ')' }), out i))
                        {
                            return enumTriggerSource.SlaveChan;
                        }
                        else
                        {
                            // A reply that contains a comma is cut at its first space, so "ABC
                            // 1,2" becomes "ABC". A reply without a space is kept whole.
                            if (strReturn.Contains(","))
                            {
                                strReturn = strReturnActual.Split(' ')[0];
                            }


                            // For enumMeasurementType on IsBlancaModel devices, replies that begin
                            // with "TEMP" or "TOT" map to the member described by that prefix
                            // alone, and anything after the prefix is ignored.
                            if ((enumType == typeof(enumMeasurementType))
                                && m_IoObject.IsBlancaModel
                                && strReturn.StartsWith("TEMP"))
                            {
                                enumReturn = EnumHelper.GetValueFromEnumDescription(enumType, "TEMP");
                            }
                            else if ((enumType == typeof(enumMeasurementType))
                                && m_IoObject.IsBlancaModel
                                && strReturn.StartsWith("TOT"))
                            {
                                enumReturn = EnumHelper.GetValueFromEnumDescription(enumType, "TOT");
                            }
                            else
                            {
                                enumReturn = EnumHelper.GetValueFromEnumDescription(enumType, strReturn);
                            }
                        }
                    }
                    catch
                    {
                        //do nothing
                    }

                    // If the description lookup found nothing or threw, the text is tried as a
                    // member name. Enum.Parse is case-sensitive here, and a failure leaves null.
                    if (enumReturn == null)
                    {
                        try
                        {
                            enumReturn = Enum.Parse(enumType, strReturn);
                        }
                        catch
                        {
                            //do nothing
                        }
                    }
                }
                return enumReturn;
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        /// <summary>
        /// Builds the command from the member's description. If the command ends in ':' the
        /// description follows it directly; otherwise a space separates them. IsArgumentAsString
        /// wraps the description in double quotes.
        /// </summary>
        public void SetEnumProperty(string PropertyName, object NewValue, int nChannelID = 0, bool IsArgumentAsString = false, bool IsCommaNeeded = true)
        {
            SettingProperty oProperty;
            bool boolIsCommaNeeeded = IsCommaNeeded;
            oProperty = _SettingBlock.GetProperty(PropertyName);

            if (oProperty != null)
            {
                string strStringCondition = "";
                if (IsArgumentAsString)
                {
                    strStringCondition = @"""";
                }
                string strCommand = "";
                if (String.IsNullOrEmpty(oProperty.CommandString) == false)
                {
                    // On IsBlancaModel devices "TempProbe" is sent as a temperature function. A
                    // command containing "ACQ" gets "TEMP:" plus the description appended;
                    // otherwise FUNC "TEMP:<description>" is built, quotes included.
                    if (m_IoObject.IsBlancaModel && PropertyName == "TempProbe")
                    {
                        if (oProperty.CommandString.Contains("ACQ"))
                        {
                            strCommand = oProperty.CommandString + "TEMP:" + ((Enum)NewValue).GetEnumDescription();
                        }
                        else
                        {
                            strCommand = "FUNC " + @"""TEMP:" + ((Enum)NewValue).GetEnumDescription() + @"""";
                        }
                    }
                    else
                    {

                        // On Is34980Model devices, setting "Function" to eOhms2W or eOhms4W
                        // replaces the stored command with "CONF:" plus the description. The
                        // channel list then follows without a comma. In this case NewValue must be
                        // an enumMeasurementType, or the unboxing cast throws.
                        if (m_IoObject.Is34980Model && PropertyName == "Function" &&
                            ((enumMeasurementType)NewValue == enumMeasurementType.eOhms2W ||
                             (enumMeasurementType)NewValue == enumMeasurementType.eOhms4W))
                        {
                            strCommand = "CONF:" + ((Enum)NewValue).GetEnumDescription();
                            //FDC Command does not need the comma.
                            boolIsCommaNeeeded = false;
                        }
                        else if (oProperty.CommandString[oProperty.CommandString.Length - 1] == ':')
                        {
                            strCommand = oProperty.CommandString + strStringCondition + ((Enum)NewValue).GetEnumDescription() + strStringCondition;
                        }
                        else
                        {
                            strCommand = oProperty.CommandString + " " + strStringCondition + ((Enum)NewValue).GetEnumDescription() + strStringCondition;
                        }
                    }
                    // With command "X", description "D" and channel 3 this gives "X D, (@3)". With
                    // IsCommaNeeded false it gives "X D (@3)".
                    if (nChannelID != 0)
                    {
                        if (boolIsCommaNeeeded)
                            strCommand += ",";
                        strCommand = strCommand + " (@" + nChannelID + ")";
                    }
                }

                // In simulation nothing is sent and only the description is recorded. The
                // IsBlancaModel TempProbe case also records "TEMP" as the Function value, so
                // GetEnumProperty later maps Function back through its "TEMP" prefix rule.
                if (m_IoObject.IsSimulated == true)
                {
                    if (m_IoObject.IsBlancaModel && PropertyName == "TempProbe")
                    {
                        oProperty = _SettingBlock.GetProperty("Function");
                        SetSimulatedState(oProperty, "TEMP");

                        oProperty = _SettingBlock.GetProperty("TempProbe");
                        SetSimulatedState(oProperty, ((Enum)NewValue).GetEnumDescription());
                    }
                    else
                    {
                        SetSimulatedState(oProperty, ((Enum)NewValue).GetEnumDescription());
                    }
                }
                else
                {
                    m_IoObject.Command(strCommand);
                }
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        public int GetIntProperty(string PropertyName, int nChannelID = 0)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {
                string strquery = oProperty.QueryString;
                if (nChannelID != 0)
                {
                    strquery = String.Format(strquery, nChannelID);
                }
                string strReturn = m_IoObject.Query(strquery);

                if (m_IoObject.IsSimulated == true)
                {
                    strReturn = GetSimulatedState(oProperty);
                }
                int intReturn = 0;
                // "INF" maps to -1. Other non-empty text is parsed as a double and truncated
                // toward zero, so "2.9E+00" gives 2 and "-1.5" gives -1. A malformed reply throws
                // FormatException here, unlike in the double getter.
                if (strReturn == "INF")
                {
                    intReturn = -1;
                }
                else if (strReturn != "")
                {
                    intReturn = (int)Convert.ToDouble(strReturn, CultureInfo.InvariantCulture);
                }
                return intReturn;
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        public void SetIntProperty(string PropertyName, int NewValue, int nChannelID = 0)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {
                // Channel 0 sends "<command> <value>". Value 100 on channel 7 sends "<command>
                // 100, (@7)".
                string strCommand = oProperty.CommandString + " " + NewValue.ToString(CultureInfo.InvariantCulture);
                if (nChannelID != 0)
                {
                    strCommand = strCommand + ", " + "(@" + nChannelID + ")";
                }
                m_IoObject.Command(strCommand);
                if (m_IoObject.IsSimulated == true)
                {
                    SetSimulatedState(oProperty, NewValue.ToString());
                }
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        public uint GetUIntProperty(string PropertyName, int nChannelID = 0)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {
                string strquery = oProperty.QueryString;
                if (nChannelID != 0)
                {
                    strquery = String.Format(strquery, nChannelID);
                }
                string strReturn = m_IoObject.Query(strquery);

                if (m_IoObject.IsSimulated == true)
                {
                    strReturn = GetSimulatedState(oProperty);
                }
                uint uintReturn = 0;
                // Here "INF" maps to 0, not -1, because uint has no negative value. Other text is
                // parsed as a double and truncated.
                if (strReturn == "INF")
                {
                    uintReturn = 0;
                }
                else if (strReturn != "")
                {
                    uintReturn = (uint)Convert.ToDouble(strReturn, CultureInfo.InvariantCulture);
                }
                return uintReturn;
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        public void SetUIntProperty(string PropertyName, uint NewValue, int nChannelID = 0)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {
                string strCommand = oProperty.CommandString + " " + NewValue.ToString(CultureInfo.InvariantCulture);
                if (nChannelID != 0)
                {
                    strCommand = strCommand + ", " + "(@" + nChannelID + ")";
                }
                m_IoObject.Command(strCommand);
                if (m_IoObject.IsSimulated == true)
                {
                    SetSimulatedState(oProperty, NewValue.ToString());
                }
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        public string GetStringProperty(string PropertyName, string Parameter = "", int nChannelID = 0)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {
                string strReturn = "";
                string strquery = oProperty.QueryString;
                // Parameter is appended after a space before the channel formatting. Any braces in
                // Parameter are therefore also read by String.Format, even though the format runs
                // only for a nonzero channel.
                if (Parameter != string.Empty)
                {
                    strquery = strquery + " " + Parameter;
                }
                if (nChannelID != 0)
                {
                    strquery = String.Format(strquery, nChannelID);
                }
                strReturn = m_IoObject.Query(strquery);

                if (m_IoObject.IsSimulated == true)
                {
                    strReturn = GetSimulatedState(oProperty);
                }
                return strReturn;
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        public void SetStringProperty(string PropertyName, string NewValue, int nChannelID = 0, bool IsArgumentAsString = false, bool IsCommaNeeded = true)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);
            if (oProperty != null)
            {
                string strCommand;
                string strColon = "";
                if (IsArgumentAsString)
                {
                    strColon = @"""";
                }
                // The value always follows a space. With command "X", value "abc", quoting on and
                // channel 2 the result is X "abc", (@2). The simulated state records the value
                // without quotes.
                strCommand = oProperty.CommandString + " " + strColon + NewValue + strColon;
                if (nChannelID != 0)
                {
                    if (IsCommaNeeded == true)
                    {
                        strCommand += ",";
                    }
                    strCommand = strCommand + " (@" + nChannelID + ")";
                }
                m_IoObject.Command(strCommand);
                if (m_IoObject.IsSimulated == true)
                {
                    SetSimulatedState(oProperty, NewValue);
                }
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        public void SetBinaryBlockProperty(string PropertyName, byte[] NewValue)
        {
            SettingProperty oProperty = _SettingBlock.GetProperty(PropertyName);

            // A null byte array raises BenchVueException, just as a missing property does.
            if (oProperty != null && NewValue != null)
            {
                string strCommand = oProperty.CommandString;

                strCommand = strCommand.Trim();

                // The trimmed command and the raw bytes go through the Device's byte-array Command
                // overload. No simulated state is recorded for binary blocks.
                m_IoObject.Command(strCommand, NewValue);
            }
            else
            {
                throw new BenchVueException("");
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Returns the value last recorded for this block and property, or the property's
        /// DefaultValue when nothing has been recorded. A fresh simulated device therefore reads
        /// every property as its default.
        /// </summary>
        public string GetSimulatedState(SettingProperty oProperty)
        {
            string strReturnVal = "";
            lock (_lockObj)
            {
                if (_SimulationState.ContainsKey(_SettingBlock.Name) == true)
                {
                    Dictionary<string, string> oChannelSimulationState = _SimulationState[_SettingBlock.Name];
                    if (oChannelSimulationState.ContainsKey(oProperty.Name) == true)
                    {
                        strReturnVal = oChannelSimulationState[oProperty.Name];
                    }
                    else
                    {
                        strReturnVal = oProperty.DefaultValue;
                    }
                }
                else
                {
                    strReturnVal = oProperty.DefaultValue;
                }
            }
            return strReturnVal;
        }

        /// <summary>
        /// Creates the block's inner table on the first write, then overwrites any earlier value,
        /// so only the latest write of a property is kept.
        /// </summary>
        public void SetSimulatedState(SettingProperty oProperty, string strValue)
        {
            lock (_lockObj)
            {
                if (_SimulationState.ContainsKey(_SettingBlock.Name) == false)
                {
                    _SimulationState[_SettingBlock.Name] = new Dictionary<string, string>();
                }
                _SimulationState[_SettingBlock.Name][oProperty.Name] = strValue;
            }
        }

        #endregion Private Methods
    }
}
