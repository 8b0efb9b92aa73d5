using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Live reading of one channel outside the scan.
    /// </summary>
    public interface IMonitor : IBasicSettings
    {
        /// <summary>
        /// Gets the monitor channel.
        /// Monitor channels will be the moduel wise internal DMMs
        /// </summary>
        /// <value>
        /// The monitor channel no.
        /// </value>
        int MonitorChannel
        {
            get;
            set;
        }//end property MonitorChannel

        /// <summary>
        /// Turns live monitoring on or off.
        /// </summary>
        bool MonitorMode
        {
            get;
            set;
        }

        /// <summary>
        /// Last value read from the monitored channel.
        /// </summary>
        double MonitorData
        {
            get;
            set;
        }
    }//end inteface IMonitor
}
