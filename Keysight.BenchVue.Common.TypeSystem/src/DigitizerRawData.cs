namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// One block of digitizer samples as the instrument sent them; Unit names the sample type
    /// ("float" or "double").
    /// </summary>
    public class DigitizerRawData
    {
        public byte[] RawData { get; set; }
        public int ChannelID { get; set; }
        public int RecordNo { get; set; }
        public string Unit { get; set; }
    }
}
