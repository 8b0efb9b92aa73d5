namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digital read channel that adds channel delay and port width to the 8-bit read.
    /// </summary>
    public interface I34980DigitalRead : IDigitalRead8Bit
    {
        bool IsAutoChannelDelay { get; set; }
        double DelayTime { get; set; }
        /// <summary>
        /// Gets or sets the Port Width.
        /// </summary>
        /// <value>Width of the port.</value>
        enumDigitalPortWidth PortWidth { get; set; }
    }
}
