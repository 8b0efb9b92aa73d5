using System.Xml.Serialization;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// DAQ Digitizer start button style
    /// </summary>
    public enum enumDigitizerStartUpStyle
    {
        /// <summary>
        /// When scan start button clicked Digitizer trigger immediately  
        /// </summary>
        eImmediatelyWithStartButton = 0,

        /// <summary>
        /// When Digitizer Start button clicked Digitizer trigger Immediately
        /// </summary>
        eImmediatelyWithDigitizerStartButton = 1,
        /// <summary>
        /// Digitizer triggers based on Set timer
        /// </summary>
        eTimer = 2
    }
}
