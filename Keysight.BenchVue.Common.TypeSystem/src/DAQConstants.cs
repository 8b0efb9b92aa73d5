/*
 * Defines fixed strings and numbers shared by the data-acquisition code, plus one event-argument
 * class. DAQConstants holds XML element and attribute names for saved configurations, model-number
 * strings, limits, sampling bounds and timing values. It also holds file paths built at run time
 * under the folder that Constant.LocalApplicationDataForApp returns for "DAQ". DAQProxyConstants
 * holds block and property name strings, a settings file name and measurement mnemonics.
 * HWStatusEventArgs pairs a HWStatus value with an optional payload for event handlers, and no
 * static field here can change after initialization.
 */
using System;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Every member is const or static readonly. A const is copied into each assembly that reads it
    /// when that assembly is compiled, so changing a const value here only takes effect after those
    /// assemblies are rebuilt. The static readonly paths are read at run time instead.
    /// </summary>
    public class DAQConstants
    {
        //DAQ Application Info String
        public const string ApplicationDisplayName = "Keysight BenchVue DAQ";
        /// <summary>
        /// The path fields below pass their own literal "DAQ" to
        /// Constant.LocalApplicationDataForApp rather than this field, so editing this value leaves
        /// those paths unchanged.
        /// </summary>
        public const string ApplicationDirectory = "DAQ";

        public const int Precision = 3;

        /// <summary>
        /// The unit is milliseconds, as the two-minute comment implies: 120000 / 1000 = 120
        /// seconds.
        /// </summary>
        public const int LOCK_WAIT_TIME = 120000; //Two minutes.

        /// <summary>
        /// Together with ALARMHIGH_LIMIT this forms a symmetric band of minus to plus 1e15 in
        /// double precision. A value of 2e15 lies above the high bound, and -2e15 lies below the
        /// low one.
        /// </summary>
        public const double ALARMLOW_LIMIT = -1e15;
        public const double ALARMHIGH_LIMIT = 1e15;

        // needed for hw status query
        public const int NameFieldLength = 18;
        /// <summary>
        /// CCMeasurement and ComputedChannel differ from each other and from the plural
        /// Module_DAQComputed below. They also differ from
        /// DAQProxyConstants.ComputedChannelProperty, which adds a model prefix, so none of these
        /// four strings compares equal to another.
        /// </summary>
        public const string CCMeasurement = "Computed Measurement";
        public const string ComputedChannel = "Computed Channel";
        /// <summary>
        /// These are mixed-case words. C# string equality is ordinal and case-sensitive by default,
        /// so "AUTO" or "none" would not equal AUTO or NONE.
        /// </summary>
        public const string CUSTOM = "Custom";
        public const string NONE = "None";
        public const string AUTO = "Auto";
        public const string TIME = "Time";
        /// <summary>
        /// These paths are computed once by the type initializer, not inlined like the consts. Each
        /// file name starts with a backslash, which supplies the separator, so a folder F gives
        /// F\DAQ_Last_Used_Configuration.state. If Constant.LocalApplicationDataForApp throws, the
        /// first read of any static field of DAQConstants raises a TypeInitializationException.
        /// </summary>
        public static readonly string LastUsedConfigFileName = string.Concat(Constant.LocalApplicationDataForApp("DAQ"), "\\DAQ_Last_Used_Configuration.state");
        /// <summary>
        /// The _Demo variant differs only by the suffix before .state, so the demo and non-demo
        /// names point to separate files in the same folder.
        /// </summary>
        public static readonly string LastUsedConfigFileName_Demo = string.Concat(Constant.LocalApplicationDataForApp("DAQ"), "\\DAQ_Last_Used_Configuration_Demo.state");
        /// <summary>
        /// The current and last-used names are distinct files, so writing one never overwrites the
        /// other. Each also has its own _Demo twin, which gives four state files in all.
        /// </summary>
        public static readonly string CurrentConfigFileName = string.Concat(Constant.LocalApplicationDataForApp("DAQ"), "\\DAQ_Current_Configuration.state");
        public static readonly string CurrentConfigFileName_Demo = string.Concat(Constant.LocalApplicationDataForApp("DAQ"), "\\DAQ_Current_Configuration_Demo.state");
        /// <summary>
        /// The screen capture folder sits beside the state files.
        /// </summary>
        public static readonly string ScreenCaptureFolder = string.Concat(Constant.LocalApplicationDataForApp("DAQ"), "\\DAQ_ScreenCapture");

        // 34980A Config
        public const int Max34980DigRWChannelNo = 4;    // Max channel is 4-1 (channel 0-3)
        /// <summary>
        /// These are sample-count ceilings for one, two and three modules. Each extra module lowers
        /// the ceiling, and all three fit in an int, whose maximum is 2147483647.
        /// </summary>
        public const int MaxSamplingCount1Module = 50331584;
        public const int MaxSamplingCount2Module = 25165760;
        public const int MaxSamplingCount3Module = 16777000;
        /// <summary>
        /// This is the floor paired with the three ceilings above. A request of 100 samples falls
        /// below it, while 512 sits exactly on it, and every ceiling is many times larger than this
        /// floor.
        /// </summary>
        public const int MinSamplingCount = 512;
        /// <summary>
        /// This is a fixed double of 1e-4 written as a literal, so it is an absolute amount and
        /// does not scale with the values it is used beside.
        /// </summary>
        public const double TOLERANCE_OF_VARIATION = 0.0001;

        public const string DataLogger3Name = "Agilent BenchLink Data Logger 3";
        public const string DataLoggerProName = "Agilent BenchLink Datalogger Pro";
        /// <summary>
        /// These two members hold key names, DisplayName and InstallLocation, rather than display
        /// text. Their member names differ from their values, so search by value when tracing where
        /// they are read.
        /// </summary>
        public const string ImportAppDisplayName = "DisplayName";
        public const string AppInstallationLocation = "InstallLocation";
        public const string Bin = "Bin";

        /// <summary>
        /// These are bare model strings with no vendor prefix. Any code that matches a module name
        /// against them must use these exact texts, including letter case.
        /// </summary>
        public const string Module_34901A = "34901A";
        public const string Module_34902A = "34902A";
        public const string Module_34903A = "34903A";
        public const string Module_34904A = "34904A";
        public const string Module_34905A = "34905A";
        public const string Module_34906A = "34906A";
        public const string Module_34907A = "34907A";
        public const string Module_34908A = "34908A";
        public const string Module_DAQM900A = "DAQM900A";
        public const string Module_DAQM901A = "DAQM901A";
        public const string Module_DAQM902A = "DAQM902A";
        public const string Module_DAQM903A = "DAQM903A";
        public const string Module_DAQM904A = "DAQM904A";
        public const string Module_DAQM905A = "DAQM905A";
        public const string Module_DAQM907A = "DAQM907A";
        public const string Module_DAQM908A = "DAQM908A";
        public const string Module_DAQM909A = "DAQM909A";
        public const string Module_DAQM910A = "DAQM910A";
        public const string Module_SCD = "SCD";

        /// <summary>
        /// Three entries in this group carry a -1W suffix. A suffixed name is a separate string and
        /// never equals its base model string, so code keyed on these values treats the two as
        /// different modules.
        /// </summary>
        public const string M_34921A = "34921A";
        public const string M_34922A = "34922A";
        public const string M_34923A = "34923A";
        public const string M_34923A_1W = "34923A-1W";
        public const string M_34924A = "34924A";
        public const string M_34925A = "34925A";
        public const string M_34925A_1W = "34925A-1W";
        public const string M_34931A = "34931A";
        public const string M_34932A = "34932A";
        public const string M_34933A = "34933A";
        public const string M_34933A_1W = "34933A-1W";
        public const string M_34934A = "34934A";
        public const string M_34937A = "34937A";
        public const string M_34938A = "34938A";
        public const string M_34939A = "34939A";
        public const string M_34941A = "34941A";
        public const string M_34942A = "34942A";
        public const string M_34945A = "34945A";
        public const string M_34946A = "34946A";
        public const string M_34947A = "34947A";
        public const string M_34950A = "34950A";
        public const string M_34951A = "34951A";
        public const string M_34952A = "34952A";
        public const string M_34959A = "34959A";

        /// <summary>
        /// This is plural, "Computed Channels", while ComputedChannel above is singular, so the two
        /// strings are not interchangeable.
        /// </summary>
        public const string Module_DAQComputed = "Computed Channels";

        /// <summary>
        /// This is in milliseconds, like LOCK_WAIT_TIME. The product 30 * 1000 is folded by the
        /// compiler into the single constant 30000.
        /// </summary>
        public const int n_SaveConfigurationFileAfterEveryNSeconds = 30 * 1000; //30 seconds.

        /// <summary>
        /// These are node names, whereas str_DAQFileVersion below holds a version value rather than
        /// a name.
        /// </summary>
        public const string str_Values = "Values";
        public const string str_Root = "Root";
        public const string str_Version = "Version";

        #region Version Change
        /// <summary>
        /// The version is kept as text. A plain string comparison runs character by character, so
        /// "2.10" orders before "2.5", and any version check built on it must parse the numbers
        /// first.
        /// </summary>
        public const string str_DAQFileVersion = "2.5";
        #endregion

        /// <summary>
        /// str_Instrument has the same text as element_Instrument below, so the two members are
        /// interchangeable wherever only the string is used.
        /// </summary>
        public const string str_Vendor = "Vendor";
        public const string str_Instrument = "Instrument";

        // instruments accepted by DAQ, required for import of the correct
        // instrument name and instrument revision number from scpi file
        public const string str_34970A = "34970A";
        public const string str_34972A = "34972A";
        public const string str_DAQ970A = "DAQ970A";
        public const string str_DAQ973A = "DAQ973A";
        public const string str_34980A = "34980A";

        #region Define for XML
        // Common Elements
        public const string element_DLInstrument = "DLInstrument";
        public const string element_Instrument = "Instrument";
        public const string element_ScanModule = "ScanModule";
        public const string element_DigitizerModule = "DigitizerModule";
        public const string element_InActiveModule = "InActiveModule";
        /// <summary>
        /// UnstrainedModule and the later Unstrained are separate tag names, so a lookup for one
        /// never finds the other.
        /// </summary>
        public const string element_UnstrainedModule = "UnstrainedModule";
        public const string element_ComputedModule = "ComputedModule";
        public const string element_DigiComputedModule = "DigiComputedModule";
        public const string element_BuiltInComputedModule = "BuiltInComputedModule";
        public const string element_SwitchModule = "SwitchModule";
        public const string element_Channel = "Channel";
        public const string element_Measurement = "Measurement";
        public const string element_ControlSwitch = "ControlSwitch";
        public const string element_SwitchChannel = "SwitchChannel";
        public const string element_NormalSwitch = "NormalSwitch";
        public const string element_ComputedChannel = "ComputedChannel";

        public const string element_Alarm = "Alarm";
        public const string element_Scaling = "Scaling";
        public const string element_Sampling = "Sampling";
        public const string element_Trigger = "Trigger";
        public const string element_SignalCondition = "SignalCondition";

        public const string element_Formula = "Formula";
        public const string element_Argument1 = "Argument1";
        public const string element_Argument2 = "Argument2";
        public const string element_DisplayUnit = "DisplayUnit";

        public const string element_ScanList = "ScanList";
        public const string element_DigiScanList = "DigiScanList";
        public const string element_ScanSettings = "ScanSettings";
        public const string element_StrainFactor = "StrainFactor";
        /// <summary>
        /// The tag text is exactly Polynomia. Its attributes are the attribute_Poly members further
        /// down.
        /// </summary>
        public const string element_Polynomia = "Polynomia";

        #region VersionChange - VB Adoption
        /// <summary>
        /// Its value EquationFormula is also used by attribute_EquationFormula. XML keeps element
        /// and attribute names apart, so the same text is allowed, but a reader must know which
        /// kind of node it is looking at.
        /// </summary>
        public const string element_GenericEquationFormula = "EquationFormula";
        public const string element_StatisticEditor = "StatisticEditor";
        public const string element_Unstrained = "Unstrained";
        #endregion
        // Common Attributes
        public const string attribute_InstrumentName = "InstrumentName";
        public const string attribute_DMMStatus = "DMMStatus";
        public const string attribute_Mode = "Mode";
        public const string attribute_Polarity = "Polarity";
        public const string attribute_SlotNo = "SlotNo";
        public const string attribute_Revision = "RevisionNo";
        public const string attribute_ModuleName = "ModuleName";
        public const string attribute_ActiveModule = "ActiveModule";
        public const string attribute_ChannelCount = "ChannelCount";
        public const string attribute_ChannelNo = "ChannelNo";
        public const string attribute_ChannelName = "ChannelName";
        public const string attribute_Scan = "Scan";
        public const string attribute_IsPowerCoupledChannel = "IsPowerCoupledChannel";
        public const string attribute_ChannelComments = "ChannelComments";
        public const string attribute_MeasurementType = "MeasurementType";
        public const string attribute_IsPowerAnalysis = "IsPowerAnalysis";
        public const string attribute_Range = "Range";
        public const string attribute_RangeConstant = "RangeConstant";
        public const string attribute_Resolution = "Resolution";
        public const string attribute_ChannelDelay = "ChannelDelay";
        public const string attribute_DelayTime = "DelayTime";
        public const string attribute_LowerFrequencyLimit = "LowerFrequencyLimit";
        public const string attribute_NPLC = "NPLC";
        public const string attribute_NPLCStringConstant = "NPLCStringConstant";
        public const string attribute_NPLCTime = "NPLCTime";
        public const string attribute_InputImpedance = "InputImpedance";
        public const string attribute_OffsetComp = "OffsetComp";
        public const string attribute_SubType = "SubType";
        public const string attribute_Unit = "Unit";
        public const string attribute_Thermocouple = "Thermocouple";
        /// <summary>
        /// SetAsReference, RTDType, ExcitationType, PortWidth, Gain and Offset appear with
        /// identical text in DAQProxyConstants, so the XML attribute and the proxy property share
        /// these names.
        /// </summary>
        public const string attribute_SetAsReference = "SetAsReference";
        public const string attribute_RJTType = "RJTType";
        public const string attribute_RJTValue = "RJTValue";
        public const string attribute_RTDType = "RTDType";
        public const string attribute_ROValue = "ROValue";
        public const string attribute_GageFactor = "GageFactor";
        public const string attribute_GageOhm = "GageOhm";
        public const string attribute_ExcitationType = "ExcitationType";
        public const string attribute_ExcVoltage = "ExcitationVoltage";
        public const string attribute_PoissonRatio = "PoissonRatio";
        public const string attribute_SetDACVolt = "SetDACVolt";
        public const string attribute_DACLockStatus = "DACLockStatus";
        public const string attribute_DACVolt = "DACVolt";
        public const string attribute_SetDACCurr = "SetDACCurr";
        public const string attribute_DACCurr = "DACCurr";
        public const string attribute_EdgeToCount = "EdgeToCount";
        public const string attribute_SwitchValue = "SwitchValue";
        public const string attribute_SwitchComment = "SwitchComment";
        public const string attribute_SwitchSpecification = "SwitchSpecification";
        public const string attribute_SwitchID = "SwitchID";
        public const string attribute_Gain = "Gain";
        public const string attribute_Scale = "Scale";
        public const string attribute_Offset = "Offset";
        public const string attribute_Label = "Label";
        public const string attribute_ScaleFunction = "ScaleFunction";
        public const string attribute_ScaleReference = "ScaleReference";
        public const string attribute_DBReference = "DBReference";
        public const string attribute_DBMReference = "DBMReference";
        public const string attribute_TestType = "TestType";
        /// <summary>
        /// High and Low have the same text as the grid and alarm words used elsewhere only if
        /// spelled alike. Here the values are the bare words High and Low, with no Alarm prefix.
        /// </summary>
        public const string attribute_High = "High";
        public const string attribute_Low = "Low";
        public const string attribute_AlarmHW = "AlarmHW";
        public const string attribute_OpenChannelID = "OpenChannelID";
        public const string attribute_CloseChannelID = "CloseChannelID";
        public const string attribute_BitPattern = "BitPattern";
        public const string attribute_PortWidth = "PortWidth";
        public const string attribute_DigitalPortID = "DigitalPortID";
        public const string attribute_StopScan = "StopScan";
        public const string attribute_Sound = "Sound";
        public const string attribute_SendBitPattern = "SendBitPattern";
        public const string attribute_Open = "Open";
        public const string attribute_Close = "Close";
        public const string attribute_Type = "Type";
        public const string attribute_FilterMode = "FilterMode";
        /// <summary>
        /// Not every sampling name matches DAQProxyConstants. PreTriggerCount corresponds to
        /// PreTrgCount there, and Coupling corresponds to InputCoupling, while SampleCount,
        /// SampleRate, InputType and FilterMode match exactly.
        /// </summary>
        public const string attribute_PreTriggerCount = "PreTriggerCount";
        public const string attribute_SampleCount = "SampleCount";
        public const string attribute_SampleRate = "SampleRate";
        public const string attribute_Coupling = "Coupling";
        public const string attribute_InputType = "InputType";
        public const string attribute_TriggerSource = "TriggerSource";
        public const string attribute_ArmSource = "ArmSource";
        public const string attribute_TriggerSlope = "TriggerSlope";
        public const string attribute_TriggerDelay = "TriggerDelay";
        public const string attribute_TriggerLevel = "TriggerLevel";
        public const string attribute_TriggerCount = "TriggerCount";
        /// <summary>
        /// These trigger values have the same text as the Digi trigger properties in
        /// DAQProxyConstants, and TriggerSource and TriggerCount also equal the scan trigger
        /// properties there.
        /// </summary>
        public const string attribute_TriggerMasterChannel = "TriggerMasterChannel";
        public const string attribute_OperatorType = "OperatorType";
        public const string attribute_Example = "Example";
        public const string attribute_Description = "Description";
        public const string attribute_IsSingleArgument = "IsSingleArgument";
        public const string attribute_IsMoreDetailRequired = "IsMoreDetailRequired";
        /// <summary>
        /// Channel is also the value of element_Channel, so the tag and the attribute share one
        /// name.
        /// </summary>
        public const string attribute_Channel = "Channel";
        public const string attribute_IsBuiltInComputedChannel = "IsBuiltInComputedChannel";

        #region VersionChange - VB Adoption
        /// <summary>
        /// Most values in this group drop the member's Equation or Statistic prefix, as in
        /// SelectRadian and DataManagerFormula. The file text therefore does not contain the member
        /// names.
        /// </summary>
        public const string attribute_EquationFormula = "EquationFormula";
        public const string attribute_EquationDisplayFormula = "EquationDisplayFormula";
        public const string attribute_EquationChannelList = "EquationChannelList";
        public const string attribute_EquationSelectRadian = "SelectRadian";
        public const string attribute_EquationSelectInvert = "SelectInvert";
        public const string attribute_EquationSelectDegree = "SelectDegree";
        public const string attribute_StatisticFormula = "StatisticFormula";
        public const string attribute_StatisticDataManagerFormula = "DataManagerFormula";
        public const string attribute_StatisticSelectedChannelList = "SelectedChannelList";
        public const string attribute_StatisticSelectNPass = "SelectNPass";
        public const string attribute_StatisticNPassValue = "NPassValue";
        public const string attribute_Constant = "Constant";
        public const string attribute_IsConstant = "IsConstant";
        public const string attribute_ChannelList = "ChannelList";
        public const string attribute_DigiChannelList = "DigiChannelList";
        #endregion

        // Scan Attributes
        public const string attribute_ScanStartStyle = "ScanStartStyle";
        public const string attribute_ScanStopStyle = "ScanStopStyle";
        public const string attribute_ScanStartTime = "ScanStartTime";
        public const string attribute_ScanDuration = "ScanDuration";
        public const string attribute_IsMinimumInterval = "IsMinimumInterval";
        public const string attribute_ScanInterval = "ScanInterval";
        public const string attribute_NoOfScan = "NoOfScan";
        public const string attribute_HighBitValue = "HighBitValue";
        public const string attribute_IsEmailNotification = "IsEmailNotification";
        public const string attribute_IsExecuteFile = "IsExecuteFile";
        public const string attribute_BatchFilePath = "BatchFilePath";
        public const string attribute_IsScanAsSwitch = "IsScanAsSwitch";

        // Digitizer Attributes
        public const string attribute_NDataPoints = "NDataPoints";

        // Strain Attributes
        public const string attribute_DeltaValue = "DeltaValue";
        /// <summary>
        /// The value is just Gage, without the Strain part of the member name.
        /// </summary>
        public const string attribute_StrainGage = "Gage";
        public const string attribute_StrainOutput = "StrainOutput";
        public const string attribute_StrainSupply = "StrainSupply";

        // Polynomia Attributes
        public const string attribute_PolyA = "PolyA";
        public const string attribute_PolyB = "PolyB";
        public const string attribute_PolyC = "PolyC";
        public const string attribute_PolyD = "PolyD";
        public const string attribute_PolyE = "PolyE";
        public const string attribute_PolyF = "PolyF";
        public const string attribute_PolyK = "PolyK";
        public const string attribute_PolyG = "PolyG";
        public const string attribute_PolyFunction = "PolyFunction";

        #region VersionChange - VB Adoption
        // Unstrained Attributes
        public const string attribute_SelectUnstrained = "SelectUnstrained";
        public const string attribute_UnstrainedChannelNo = "UnstrainedChannelNo";
        /// <summary>
        /// The attribute text is this exact spelling, which differs from the member name. Files
        /// saved with it carry the same spelling, so changing the value would stop those attributes
        /// from being found.
        /// </summary>
        public const string attribute_UnstrainedOffset = "UnstraiendOffset";
        public const string attribute_UnstrainedUnit = "UnstrainedUnit";
        #endregion

        #region Version Change - BV Brazil
        /// <summary>
        /// Both odometer names are attribute texts, and InternalDmmOdometer and Odometer are
        /// separate keys.
        /// </summary>
        public const string attribute_InternalDmmOdometer = "InternalDmmOdometer";
        public const string attribute_Odometer = "Odometer";
        // Grouped Channels Attributes
        public const string attribute_GroupedChannelNo = "GroupedChannelNo";
        #endregion
        #endregion

        #region Define Grid column name
        /// <summary>
        /// These header texts include a space before the digit, so "Alarm1" does not match.
        /// str_AlarmAll is the bare word All.
        /// </summary>
        public const string str_Alarm1 = "Alarm 1";
        public const string str_Alarm2 = "Alarm 2";
        public const string str_Alarm3 = "Alarm 3";
        public const string str_Alarm4 = "Alarm 4";
        public const string str_AlarmAll = "All";
        public const string Marker = "Marker";
        #endregion

        #region Define Const String
        /// <summary>
        /// The value is a non-ASCII micro sign followed by e. It survives only if the file is saved
        /// and compiled in an encoding that keeps that character, such as UTF-8.
        /// </summary>
        public const string StrainEqFullBridgeStandardEq = "µe";
        #endregion

        #region String Descriptions
        public const string UserDesc = "User Description";
        #endregion

        #region Softkey Properties Names

        #region SoftKeyElementManager
        /// <summary>
        /// These are property key names that pair store and recall actions. Each value equals its
        /// member name.
        /// </summary>
        public const string InstStoreStateAutomationProperty = "InstStoreStateAutomationProperty";
        public const string InstRecallStateAutomationProperty = "InstRecallStateAutomationProperty";
        #endregion

        #region SoftKeyDataSequenceManager
        public const string AutomationSwitchProperty = "AutomationSwitchProperty";
        public const string AutomationDACProperty = "AutomationDACProperty";
        public const string AutomationDACCurrentProperty = "AutomationDACCurrentProperty";
        public const string AutomationWrite8BitProperty = "AutomationWrite8BitProperty";
        public const string AutomationRead8BitProperty = "AutomationRead8BitProperty";
        public const string AutomationScanStatusProperty = "AutomationScanStatusProperty";
        /// <summary>
        /// The values here differ from the member names, reading SetMonitorAutomatioProperty and
        /// ReadMonitorAutomatioProperty. Any code matching on the string must use the value exactly
        /// as written.
        /// </summary>
        public const string SetMonitorChannelAutomationProperty = "SetMonitorAutomatioProperty";
        public const string ReadMonitorChannelAutomationProperty = "ReadMonitorAutomatioProperty";
        #endregion

        #region SoftKeyAlarmManager
        public const string ReadHWAlarmAutomationProperty = "ReadHWAlarmAutomationProperty";
        public const string ClearHWAlarmAutomationProperty = "ClearHWAlarmAutomationProperty";
        #endregion

        #region SoftKeyScanManager
        public const string StartStopAutomationProperty = "StartStopAutomationProperty";
        /// <summary>
        /// The value MultipleAutomationProperty omits the Get that appears in the member name.
        /// </summary>
        public const string MultipleGetAutomationProperty = "MultipleAutomationProperty";
        #endregion

        #endregion Softkey properties Name

        /// <summary>
        /// This is private and empty, so no instance can be created and no class outside this one
        /// can derive from it.
        /// </summary>
        private DAQConstants()
        {
        }
    }

    /// <summary>
    /// This carries a HWStatus and an optional payload. Both properties have public setters, so a
    /// handler can replace either one, and handlers invoked after it on the same event see the
    /// change.
    /// </summary>
    public class HWStatusEventArgs : EventArgs
    {
        /// <summary>
        /// oObj defaults to null, so new HWStatusEventArgs(status) leaves EventObj null, and
        /// handlers must check it before use.
        /// </summary>
        public HWStatusEventArgs(HWStatus eHWStatus, object oObj = null)
        {
            HWStatus = eHWStatus;

            EventObj = oObj;
        }
        public HWStatus HWStatus { get; set; }

        public object EventObj { get; set; }
    }
}

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Several values here repeat: TriggerSourceProperty and DigiTriggerSourceProperty are both
    /// TriggerSource, and TriggerCountProperty and DigiTriggerCountProperty are both TriggerCount.
    /// Compared as plain strings, each pair cannot be told apart.
    /// </summary>
    public class DAQProxyConstants
    {
        /// <summary>
        /// This is a bare file name with no folder. If it is passed to a file API on its own, it
        /// resolves against the process's current working directory.
        /// </summary>
        public const string SETTING_FILE_NAME = "DAQScpiMap.xml";

        #region BV Firmware needed strings
        public const string DMMInstallProperty = "DMMInstall";
        public const string DMMEnableProperty = "DMMEnable";
        public const string TemperatureSubTypeProperty = "TemperatureSubType";
        public const string RTDTypeProperty = "RTDType";
        public const string RJunctionTypeProperty = "RJunctionType";
        public const string RJunctionValueProperty = "RJunctionValue";
        public const string ThermoCoupleCheckProperty = "ThermoCoupleCheck";
        /// <summary>
        /// The member is named SetReferenceCheck, but the value is SetAsReference, the same text as
        /// DAQConstants.attribute_SetAsReference.
        /// </summary>
        public const string SetReferenceCheckProperty = "SetAsReference";
        public const string StrainExcTypeProperty = "ExcitationType";
        public const string PortWidthTypeProperty = "PortWidth";
        public const string TempThermSubTypeProperty = "TempThermSubType";

        #endregion

        #region ScanSettings
        /// <summary>
        /// ScanList is also the value of DAQConstants.element_ScanList.
        /// </summary>
        public const string ScanListProperty = "ScanList";
        public const string TriggerBlock = "Trigger";
        public const string TriggerSourceProperty = "TriggerSource";
        public const string TriggerCountProperty = "TriggerCount";
        /// <summary>
        /// This is a separate key from TriggerCountProperty. It lets an unbounded count be named
        /// apart from a numeric one.
        /// </summary>
        public const string TriggerCountInfProperty = "TriggerCountInfinity";
        public const string TriggerTimerProperty = "TriggerTimer";

        public const string MeasurementScanBlock = "MeasurementScan";
        public const string InitProperty = "Init";
        /// <summary>
        /// Init and Abort each have a Digi twin with a distinct value, so the two paths use
        /// separate keys.
        /// </summary>
        public const string InitDigiProperty = "InitDigi";
        public const string RecordsProperty = "Records";
        public const string ScanStartTimeProperty = "ScanStartTime";
        public const string SCDTriggerTimeProperty = "SCDTriggerTime";
        public const string DigitizerTriggerTimeProperty = "DigitizerTriggerTime";
        public const string AbortProperty = "Abort";
        public const string AbortDigiProperty = "AbortDigi";
        public const string NoOfDataPointsProperty = "NoOfDataPoints";
        public const string ReadDataPointsProperty = "ReadDataPoints";

        #endregion

        #region Monitor Properties
        public const string MonitorBlock = "Monitor";
        public const string MonitorChannelProperty = "MonitorChannel";
        public const string MonitorModeProperty = "MonitorMode";
        public const string MonitorDataProperty = "MonitorData";
        #endregion

        #region Module Properties
        public const string ModuleBlock = "Module";
        public const string DescriptionProperty = "Description";
        /// <summary>
        /// The values differ from the member names: ModuleCountProperty is MaxModuleCount and
        /// MaxChanelProperty is MaxChannel.
        /// </summary>
        public const string ModuleCountProperty = "MaxModuleCount";
        public const string MaxChanelProperty = "MaxChannel";
        public const string InternalDMMProperty = "InternalDMM";
        public const string OnlyScanableProperty = "OnlyScanAble";
        /// <summary>
        /// Unlike most properties, this value is a phrase containing spaces and a model prefix. It
        /// matches none of the computed-channel strings in DAQConstants.
        /// </summary>
        public const string ComputedChannelProperty = "DAQ970A Computed Channels";
        public const string DigitizerProperty = "Digitizer";
        public const string SCDProperty = "SCD";
        #endregion

        #region AlarmProperty
        /// <summary>
        /// The low and upper alarm limits each have a state and a limit key, and AlarmSource is a
        /// separate key.
        /// </summary>
        public const string LowAlarmStateProperty = "LowAlarmState";
        public const string UpperAlarmStateProperty = "UpperAlarmState";
        public const string LowerAlarmLimitProperty = "LowerAlarmLimit";
        public const string UpperAlarmLimitProperty = "UpperAlarmLimit";
        public const string AlarmSourceProperty = "AlarmSource";

        /// <summary>
        /// The data and the mask each come in three forms, plain, Word and LWord. The spelling
        /// Patteren is part of every value, so a text search for Pattern will not find them.
        /// </summary>
        public const string PatterenComparisonDataProperty = "PatterenComparisonData";
        public const string PatterenComparisonDataWordProperty = "PatterenComparisonDataWord";
        public const string PatterenComparisonDataLWordProperty = "PatterenComparisonDataLWord";
        public const string PatterenComparisonStateProperty = "PatterenComparisonState";
        public const string PatterenComparisonTypeProperty = "PatterenComparisonType";
        public const string PatterenComparisonMaskProperty = "PatterenComparisonMask";
        public const string PatterenComparisonMaskWordProperty = "PatterenComparisonMaskWord";
        public const string PatterenComparisonMaskLWordProperty = "PatterenComparisonMaskLWord";
        public const string AlarmTestTypesProperty = "AlarmTestTypes";
        #endregion

        #region Formula
        /// <summary>
        /// The member is Expression, but the stored text is MathExpression.
        /// </summary>
        public const string ExpressionProperty = "MathExpression";
        #endregion

        #region OpenClosedProperty
        public const string SwitchOpenProperty = "SwitchOpen";
        public const string SwitchCloseProperty = "SwitchClose";
        #endregion

        #region DAQProperty
        public const string FunctionProperty = "Function";
        public const string TempProbeProperty = "TempProbe";
        public const string StrainTypeProperty = "StrainType";

        #region Totalize
        public const string TotalizeTypeProperty = "TotalizeType";
        public const string TotalizeSlopeProperty = "TotalizeSlope";
        #endregion

        #region DAC
        public const string DACVoltageProperty = "DACVoltage";
        public const string DACCurrentProperty = "DACCurrent";
        /// <summary>
        /// This value lacks the Property suffix used by most values around it.
        /// </summary>
        public const string DACFunctionLock = "FunctionLock";

        #endregion

        #region 8 Bit
        public const string DACWriteTypeProperty = "DACWriteType";
        public const string DigiOutputDataProperty = "DigiOutputData";
        public const string DIGTypeProperty = "DIGType";
        #endregion

        /// <summary>
        /// Offset and Gain have the same text as the matching attribute_ members in DAQConstants.
        /// </summary>
        public const string OffsetProperty = "Offset";
        public const string GainProperty = "Gain";

        #endregion

        #region GenaralPropert

        public const string StateProperty = "State";
        public const string LabelProperty = "Label";
        #endregion

        #region Scale
        public const string ScaleFunctionProperty = "ScaleFunction";
        /// <summary>
        /// The value is just Reference, whereas DAQConstants.attribute_ScaleReference is
        /// ScaleReference, so the proxy name and the XML name differ.
        /// </summary>
        public const string ScaleReferenceProperty = "Reference";
        public const string DBReferenceProperty = "DBReference";
        public const string DBMReferenceProperty = "DBMReference";
        public const string AutoReferenceProperty = "AutoReference";
        #endregion

        #region SignalCondition Property
        /// <summary>
        /// Here the coupling key is InputCoupling and the pre-trigger key is PreTrgCount, which
        /// differ from the DAQConstants attribute texts.
        /// </summary>
        public const string InputCouplingProperty = "InputCoupling";
        public const string InputTypeProperty = "InputType";
        public const string FilterModeProperty = "FilterMode";
        public const string SampleRateProperty = "SampleRate";
        public const string SampleCountProperty = "SampleCount";
        public const string PreTrgCountProperty = "PreTrgCount";
        #endregion

        #region TriggerCondition Property
        /// <summary>
        /// These repeat the scan trigger values above. Only the surrounding block, such as
        /// TriggerConditionBlock, tells a digitizer trigger key apart from a scan trigger key.
        /// </summary>
        public const string DigiTriggerSourceProperty = "TriggerSource";
        public const string DigiArmSourceTypeProperty = "ArmSource";
        public const string DigiTriggerCountProperty = "TriggerCount";
        public const string DigiTriggerSlopeProperty = "TriggerSlope";
        public const string DigiTriggerDelayProperty = "TriggerDelay";
        public const string DigiTriggerLevelProperty = "TriggerLevel";
        public const string DigiTriggerMasterChannelProperty = "TriggerMasterChannel";
        #endregion


        #region Scan Property

        /// <summary>
        /// AlarmBlock has the same text as DAQConstants.element_Alarm, while ScaleBlock is Scale
        /// and the XML tag is Scaling.
        /// </summary>
        public const string ScaleBlock = "Scale";
        public const string AlarmBlock = "Alarm";

        #region Measurement Block
        /// <summary>
        /// Entries such as VOLT, VOLT:AC, CURR, CURR:AC, FREQ, PER, RES, FRES, CAP and DIOD follow
        /// the SCPI function-mnemonic form, with a colon joining the AC qualifier. Others, such as
        /// TEMPTHERM or the strain names, are single combined tokens, and some, like Read8Bit, are
        /// plain words.
        /// </summary>
        public const string DCVoltageBlock = "VOLT";
        public const string ACVoltageBlock = "VOLT:AC";
        public const string DCCurrentBlock = "CURR";
        public const string ACCurrentBlock = "CURR:AC";
        public const string TempBlock = "TEMP";
        public const string TempThermBlock = "TEMPTHERM";
        public const string Temp4WThermBlock = "TEMP4WTHERM";
        public const string Temp2WRTDBlock = "TEMP2WRTD";
        public const string Temp4WRTDBlock = "TEMP4WRTD";
        public const string DirectStrainBlock = "DSTR";
        public const string FDirectStrainBlock = "FDSTR";
        public const string FBendingStrainBlock = "FBENSTR";
        public const string FBenPoissonStrainBlock = "FBENPOISSTR";
        public const string FPoissonStrainBlock = "FPOISSTR";
        public const string HBendingStrainBlock = "HBENSTR";
        public const string QBendingStrainBlock = "QBENSTR";
        public const string HPoissonStrainBlock = "HPOISSTR";
        public const string SignalConditionBlock = "SignalCondition";
        public const string TriggerConditionBlock = "TriggerCondition";
        public const string SamplingConditionBlock = "SamplingCondition";
        public const string FreqBlock = "FREQ";
        public const string PeriodBlock = "PER";
        public const string ResBlock = "RES";
        public const string FResBlock = "FRES";
        public const string Read8BitBlock = "Read8Bit";
        public const string Write8BitBlock = "Write8Bit";
        public const string TotalizeBlock = "Totalize";
        public const string TotalizeResetBlock = "TotalizeReset";
        public const string DACWriteVoltBlock = "DACWriteVolt";
        /// <summary>
        /// This is the only DAC entry in colon mnemonic form. The other DAC entries are plain words
        /// such as DACWriteVolt.
        /// </summary>
        public const string DACWriteBlock = "DAC:OUTP";
        public const string DACWriteCurrBlock = "DACWriteCurr";
        public const string DACReadVoltBlock = "DACReadVolt";
        public const string DACReadCurrBlock = "DACReadCurr";
        public const string CapacitanceBlock = "CAP";
        public const string DiodeBlock = "DIOD";
        /// <summary>
        /// The remaining entries in this region are property names, not block names, even though
        /// they sit inside the Measurement Block region.
        /// </summary>
        public const string AutoRangeProperty = "AutoRange";
        public const string AutoChannelDelayProperty = "AutoChannelDelay";
        public const string ChannelDelayProperty = "ChannelDelay";
        public const string NPLCProperty = "NPLC";
        public const string ApertureProperty = "Aperture";
        public const string ApertureModeProperty = "ApertureMode";
        public const string RangeProperty = "Range";

        public const string ROValueProperty = "ROValue";
        /// <summary>
        /// This is a second, separate key with a trailing 2. It is distinct from ROValueProperty,
        /// so both can be stored side by side.
        /// </summary>
        public const string ROValueProperty2 = "ROValue2";

        public const string GageFactorProperty = "GageFactor";
        public const string GageOhmProperty = "GageOhm";
        public const string ExcVoltProperty = "ExcitationVolt";
        public const string PoissonRatioProperty = "PoissonRatio";
        public const string ResolutionProperty = "Resolution";
        public const string LowFreqLimitProperty = "LowFreqLimit";
        public const string AutoInputImpedanceProperty = "AutoInputImpedance";
        public const string OffsetCompensationProperty = "OffsetCompensation";
        /// <summary>
        /// The value is plural, Units, while DAQConstants.attribute_Unit is singular, Unit.
        /// </summary>
        public const string UnitProperty = "Units";
        #endregion Measurement Block

        #region Status Registers Block
        /// <summary>
        /// These five block names group the status register properties that follow. Each block name
        /// ends in Block except AlarmStatusRegBlock's own property names, which also end in Block
        /// and can be mistaken for block names.
        /// </summary>
        public const string StatusBlock = "StatusBlock";
        public const string StandardOperationRegBlock = "StandardOperationRegBlock";
        public const string StatusByteRegBlock = "StatusByteRegBlock";
        public const string StandardEventRegBlock = "StandardEventRegBlock";
        public const string AlarmStatusRegBlock = "AlarmStatusRegBlock";

        #region Common Properties
        public const string OperationPendingCommandProperty = "OperationPendingCommand";
        public const string TriggerCommandProperty = "TriggerCommand";
        #endregion Common Properties

        #region Standard Operation Register properties
        /// <summary>
        /// Each register has separate event, condition and enable keys, so reading one never stands
        /// in for another.
        /// </summary>
        public const string StandardOperationRegEventProperty = "StandardOperationRegEvent";
        public const string StandardOperationRegConditionProperty = "StandardOperationRegCondition";
        public const string StandardOperationRegEnableEventProperty = "StandardOperationRegEnableEvent";
        public const string ConfigChangeBitProperty = "ConfigChangeBit";
        public const string SettingChangeBitProperty = "SettingChangeBit";
        /// <summary>
        /// The member says Change, but the value is ACALInProgressBit.
        /// </summary>
        public const string ACALChangeBitProperty = "ACALInProgressBit";
        #endregion Standard Operation Register properties

        #region Alarm Status Register properties
        public const string AlarmStatusRegBlockEventProperty = "AlarmStatusRegBlockEvent";
        public const string AlarmStatusRegBlockEnableEventProperty = "AlarmStatusRegBlockEnableEvent";
        public const string AlarmStatusRegConditionProperty = "AlarmStatusRegCondition";
        /// <summary>
        /// The per-channel bits come as pairs for channel 1 and channel 2. A third channel would
        /// need new keys here.
        /// </summary>
        public const string Ch1InitiatedBitProperty = "Ch1InitiatedBit";
        public const string Ch2InitiatedBitProperty = "Ch2InitiatedBit";
        public const string WaitForTriggerCh1BitProperty = "WaitForTriggerCh1Bit";
        public const string WaitForTriggerCh2BitProperty = "WaitForTriggerCh2Bit";
        public const string InstrumentLockedBitProperty = "InstrumentLockedBit";
        #endregion

        #region Status Byte Register properties
        /// <summary>
        /// The value is just Condition, a generic word, so it can only be told apart from other
        /// condition keys by its status-byte block.
        /// </summary>
        public const string StatusByteRegConditionProperty = "Condition";
        public const string StdOperationRegBitProperty = "StdOperationRegBit";
        #endregion

        #region Standard Event Register properties
        public const string StandardEventRegBitProperty = "StandardEventRegBit";
        public const string AlarmStatusEventRegBitProperty = "AlarmStatusEventRegBit";
        public const string OperationCompleteBitProperty = "OperationCompleteBit";
        public const string EnableStandardEventProperty = "EnableStandardEvent";
        public const string StandardEventProperty = "StandardEvent";
        #endregion

        #endregion Status Registers Block

        #endregion Scan Property

        #region Other Constants
        // No public constructor so noone can create a DAQProxyConstants object
        private DAQProxyConstants()
        {
        }
        #endregion
    }
}
