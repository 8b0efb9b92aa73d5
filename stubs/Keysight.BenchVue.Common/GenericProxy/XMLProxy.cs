// Stand-in for the instrument-proxy types of the outside assembly Keysight.BenchVue.Common
// (namespace Keysight.BenchVue.Common.GenericProxy.XMLProxy), as far as the DAQ interfaces name them.
namespace Keysight.BenchVue.Common.GenericProxy.XMLProxy
{
    /// <summary>
    /// A block of an instrument's settings tree.
    /// </summary>
    public class SettingBlock
    {
    }

    /// <summary>
    /// One setting of a block.
    /// </summary>
    public class SettingProperty
    {
    }

    /// <summary>
    /// The instrument an application connects to.
    /// </summary>
    public class InstrumentResource
    {
    }
}
