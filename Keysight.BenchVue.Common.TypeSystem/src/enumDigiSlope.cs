/*
 * Digitizer trigger slope, with ePos set to 0. Description holds POS or NEG for the chosen edge.
 */
using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumDigiSlope
    {
        [Description("POS")]
        [GUITextAttribute("STR_Positive")]
        ePos = 0,
        [Description("NEG")]
        [GUITextAttribute("STR_Negative")]
        eNeg,
    }
}
