using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Scan channel that also carries a user label.
    /// </summary>
    public interface IDAQ970ScanChannelSettings : IScanChannelSettings
    {
        /// <summary>
        /// Gets the label of a channel.
        /// </summary>
        string ChannelLabel
        {
            get;
            set;
        }//end property ChannelLabel
    }
}
