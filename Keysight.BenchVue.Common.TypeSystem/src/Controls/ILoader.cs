namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    /// <summary>
    /// This interface forces implementing class to provide access to
    /// Loader object
    /// </summary>
    public interface ILoader
    {
        /// <summary>
        /// Shared access point so controls and properties reach the same Loader.
        /// </summary>
        Loader Loader { get; set; }
    }
}
