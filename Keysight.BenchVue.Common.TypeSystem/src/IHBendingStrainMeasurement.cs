namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Half-bridge bending strain channel.
    /// </summary>
    public interface IHBendingStrainMeasurement : IBridgeStrainMeasurement
    {
    }
}
