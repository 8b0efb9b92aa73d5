using System;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// One scan reading: value, unit, time stamp, channel and alarm state.
    /// </summary>
    public class MeasurementData
    {
        public double Data { get; set; }
        public string Unit { get; set; }
        public DateTime TimeStamp { get; set; }
        public int ChannelID { get; set; }
        public int Alarm { get; set; }
    }
}
