namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digital write channel that adds a selectable port width.
    /// </summary>
    public interface I34980DigitalWrite : IDigitalWrite8Bit
    {
        /// <summary>
        /// Gets or sets the Port Width.
        /// </summary>
        /// <value>Width of the port.</value>
        enumDigitalPortWidth PortWidth { get; set; }
    }
}
