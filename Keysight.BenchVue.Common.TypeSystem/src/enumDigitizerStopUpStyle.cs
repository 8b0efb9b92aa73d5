using System.Xml.Serialization;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// DAQ Digitizer stop button style
    /// </summary>
    public enum enumDigitizerStopUpStyle
    {
        /// <summary>
        /// When scan stop button has clicked Digitizer stop immediately  
        /// </summary>
        eImmediatelyWithStopButton = 0,

        /// <summary>
        /// When Digitizer Stop button has clicked Digitizer stops Immediately
        /// </summary>
        eImmediatelyWithDigitizerStopButton = 1
    }
}
