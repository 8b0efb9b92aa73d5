using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// One plug-in module of an instrument and its channels.
    /// </summary>
    public interface IModuleSettings : IBasicSettings
    {
        /// <summary>
        /// The instrument that holds this module.
        /// </summary>
        IDAQ Owner { get; }

        /// <summary>
        /// Gets the array of channel configurations.
        /// </summary>
        /// <value>
        /// The array of channel configurations.
        /// </value>
        IChannelSettings[] Channels { get; }
        // Add the hidden channels which will be used to display computed statistics.
        IChannelSettings[] HiddenChannels { get; }

        /// <summary>
        /// Gets the name of the module.
        /// </summary>
        /// <value>
        /// The name of the module.
        /// </value>
        string ModuleName
        {
            get;
        }

        /// <summary>
        /// Gets the description of the module.
        /// </summary>
        /// <value>
        /// The description of the module.
        /// </value>
        string ModuleDescription
        {
            get;
        }

        /// <summary>
        /// Gets the revision of the module.
        /// </summary>
        /// <value>
        /// The revision of the module.
        /// </value>
        string ModuleRevision
        {
            get;
        }

        /// <summary>
        /// Gets the maximum channel.
        /// </summary>
        /// <value>
        /// The maximum channel.
        /// </value>
        int MaxChannel
        {
            get;
        }

        /// <summary>
        /// Gets the Internal DMM.
        /// </summary>
        /// <value>
        /// Internal DMM module.
        /// </value>
        bool IsInternalDMM
        {
            get;
            set;
        }

        /// <summary>
        /// Determines whether module is Only for Scan or Switch or Both.
        /// </summary>
        bool IsOnlyScanable
        {
            get;
        }

        /// <summary>
        /// Determines weather this moduleType is Digitizer or not.
        /// </summary>
        bool IsDigitizer { get; }

        /// <summary>
        /// Slot the module occupies in the mainframe; modules with no IDAQ owner slot cannot report
        /// channel positions.
        /// </summary>
        int SlotNo { get; }
        /// <summary>
        /// Whether the module is active; ModuleType can be changed after construction.
        /// </summary>
        bool ActiveModuleMode { get; set; }
        enumModuleType ModuleType { get; set; }
    }//end interface
}
