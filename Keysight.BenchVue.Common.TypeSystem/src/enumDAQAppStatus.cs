/*
 * Status codes for application events. They cover setting changes, scan start and stop, logging
 * and upload tasks, connection state, state-file loading, triggers, alarms, export, ACAL,
 * digitizer and SCD runs, and application locking. Members have no explicit values, so each number
 * is its position in the list; inserting a member in the middle shifts the value of every member
 * after it.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumDAQAppStatus
    {
        eNone,
        eModuleSettingChanged,
        eSampleIntervalChanged,
        eCoupleChannelAdded,
        eCoupleChannelRemoved,
        /// <summary>
        /// Requests and hardware confirmations are separate members, for example
        /// eScanStartRequested versus eScanStartedOnHw, so the two events can be told apart.
        /// </summary>
        eScanStartRequested,
        eScanStartedOnHw,
        eTaskStopRequested,
        eScanStoppedOnHw,
        eDataAquiringStopped,
        eDataLoggingTaskCompleted,
         eDataUploadingTaskStarted,
        eDataUploadingTaskCompleted,

        eHWDisconneted,
        eConnectionPausedToFPAccess,
        eHWConnectionResumed,
        eSynchWithHwDone,
        eStateFileLoaded,
        eTriggerRaised,
        eWaiting4Trigger,
        eChannelAddedinChart,
        eOfflineAppLoaded,
        eAppClosing,
        eDefaultLoadStateCompleted,
        eMainWindowVMSaving,
        eModuleTypeChanged,
        eAgtDACWriteVoltChanged,
        eAgtDACWriteCurrChanged,

        eModuleTypeChanging,


        eAlarmClear,
        eSwitchStateChanged,

        eLoadAdvanceSWAlarmStateAndComputeModuleOnlyDone,

        eCreateNewDataFileCompleted,

        eCreateCSVHeaderAutoExportFileCompleted,
        eManualTriggerStarted,
        eAutoExportSettingChanged,
        eExportedCompleted,
        eScanSettingChangedFromTF,

        eScalePCTChanged,
        eACALDone,

        eClearConfigChannelDataGridUI,
        eClearConfigDigiChannelDataGridUI,
        /// <summary>
        /// Digitizing repeats that split, with Requested members for the application side and OnHW
        /// members for the hardware side.
        /// </summary>
        eDigitizingStartRequested,
        eDigitizingStopRequested,
        eDigitizingTaskCompleted,
        eDigitizingStartedOnHW,
        eDigitizingStoppedOnHW,
        eDigitizingDataAcquiringStopped,
        eDigitizingStartChanged,
        eDigitizingStopChanged,
        //Power Anlysis.
        ePowerChannelChanged,
        eSampleRateChanged,
        /// <summary>
        /// The SCD members mirror the scan and digitizing sets: start and stop requests, task
        /// completion, and acquisition stopped.
        /// </summary>
        eSCDStartRequested,
        eSCDStopRequested,
        eSCDTaskCompleted,
        eSCDDataAcquiringStopped,
        eSCDChanged,
        eSCDChangedCompleted,

        eLockApplication,
        eUnlockApplication
    }
}
