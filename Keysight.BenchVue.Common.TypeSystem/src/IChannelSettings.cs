/*
 * Identifies one channel within its owning module by channel number and ID name, along with an
 * Odometer count held as a long.
 */
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IChannelSettings : IBasicSettings
    {
        IModuleSettings Owner { get; }

        int ChannelNo { get; }

        string ChannelIDName { get; }

        long Odometer { get; }
    }
}
