namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Digitizer four-wire direct strain channel.
    /// </summary>
    public interface IDigiDirectStrain4Wire : IDigiDirectStrain2Wire
    {
    }
}
