/*
 * Digitizer filter modes, time or frequency. Description holds TIME or FREQ, and GUITextAttribute
 * holds the UI string key.
 */
using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumDigiFilterMode
    {
        [Description("TIME")]
        [GUITextAttribute("STR_Time")]
        eTime = 0,
        [Description("FREQ")]
        [GUITextAttribute("STR_Frequency")]
        eFreq,
    }
}
