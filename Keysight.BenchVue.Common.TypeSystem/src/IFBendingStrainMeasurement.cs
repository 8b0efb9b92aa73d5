namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Full-bridge bending strain channel.
    /// </summary>
    public interface IFBendingStrainMeasurement : IBridgeStrainMeasurement
    {
    }
}
