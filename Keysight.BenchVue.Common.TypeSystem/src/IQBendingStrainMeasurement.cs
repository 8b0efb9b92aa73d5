namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Quarter-bridge bending strain channel.
    /// </summary>
    public interface IQBendingStrainMeasurement : IBridgeStrainMeasurement
    {
    }
}
