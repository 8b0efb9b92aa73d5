using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Enums the app connection mode.
    /// </summary>
    public enum enumAppConnectionMode
    {
        /// <summary>
        /// Description gives the displayed connection state.
        /// </summary>
        [Description("Connected")]
        Online,
        [Description("Disconnected")]
        Offline
    }
}
