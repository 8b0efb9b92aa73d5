using System;
using System.Collections.Generic;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Top-level contract for one connected instrument and its modules.
    /// </summary>
    public interface IDAQ
    {
        event System.EventHandler HWStatusEvent;

        /// <summary>
        /// Reports exceptions raised on background tasks, which cannot propagate to the caller.
        /// </summary>
        event delegateThreadedExceptionReported ReportThreadedTaskExceptionEvent;

        /// <summary>
        /// Gets the module configurations.
        /// </summary>
        /// <value>
        /// The module configurations.
        /// </value>
        IModuleSettings[] Modules
        {
            get;
        }

        /// <summary>
        /// IsDummy defaults to false, so a real connection is expected unless requested.
        /// </summary>
        void Initialize(InstrumentResource oResoruce, bool IsDummy = false);

        int InitilizeSystem();

        string InstrumentName
        {
            get;
        }

        /// <summary>
        /// Gets the systems register settings.
        /// </summary>
        /// <value>
        /// The systems register settings.
        /// </value>
        IStatusSystemSettings StatusSystem
        {
            get;
        }

        /// <summary>
        /// Gets the system option.
        /// </summary>
        /// <value>
        /// The system option.
        /// </value>
        bool DMMStatus
        {
            get;
        }
        SettingBlock MainBlock
        {
            get;
        }
        string Description
        {
            get;
        }

        /// <summary>
        /// Scan order as channel numbers; setting it replaces the whole list.
        /// </summary>
        IList<int> ScanList
        {
            get;
            set;
        }

        /// <summary>
        /// Channel list for the digitizer, kept separate from the scan list.
        /// </summary>
        IList<int> DigitizerScanList
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the list of instruments supported module.
        /// </summary>
        /// <value>
        /// The get supported modules.
        /// </value>
        List<IModuleSettings> GetSupportedModules
        {
            get;
        }

        /// <summary>
        /// Odometer counts for the internal DMM.
        /// </summary>
        int[] InternalDMMOdo { get; }

        ITrigger Trigger { get; }

        void Close();

        /// <summary>
        /// True between SuspendConnection and ResumeConnection.
        /// </summary>
        bool IsSuspended { get; }
        void SuspendConnection();

        void ResumeConnection();

        void ResetDevice();

        /// <summary>
        /// Gets the measurement scanning system.
        /// </summary>
        /// <value>
        /// The measurement scan system.
        /// </value>
        IMeasurementScan MeasurementScanSystem { get; }       

        /// <summary>
        /// Multipurpose instrument call; oInOutParam carries both input and result. slotNo defaults
        /// to the DMM and channels may be null.
        /// </summary>
        int PerformMiscOperation(enumMiscIOCall eMiscIOCall, ref object oInOutParam,
                                 bool ShouldWeSynInstrDateTime = true, string slotNo = "DMM", string[] channels = null);
        int SetModule(string Name, enumModuleType eType, int slotNo);

        IMonitor Monitor { get; }

        /// <summary>
        /// Sends a raw command; pass false to avoid raising a configuration change event.
        /// </summary>
        void Command(string strCommand, bool IsCommandTriggerConfigChangeEvent = true);
        void WriteCommands(List<string> listCommands);

        /// <summary>
        /// Queries the specified STR query.
        /// </summary>
        /// <param name="strQuery">The STR query.</param>
        /// <returns></returns>
        string Query(string strQuery);
        /// <summary>
        /// Reads the instrument error and returns its text through the ref argument.
        /// </summary>
        void QueryError(ref string strErrorMessage);

        /// <summary>
        /// Base channel ID numbers used to keep computed and formatted channel IDs apart from real
        /// ones.
        /// </summary>
        int ComputedChannel_ID_Base
        {
            get;
        }

        int BuiltInComputedChannel_ID_Base
        {
            get;
        }

        int ChannelFormat_ID_Base
        {
            get;
        }

        /// <summary>
        /// Whether the instrument is a model compatible with this persona.
        /// </summary>
        bool IsCompatiblePersonaModel { get; }
    }//end interface
}
