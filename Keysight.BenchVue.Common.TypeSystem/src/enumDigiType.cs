/*
 * Digitizer input types numbered from 0: differential, single-ended, IEPE and four-wire
 * resistance. Description holds the short token for each, such as DIFF, SEND, IEPE or FWIR.
 */
using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumDigiType
    {
        [Description("DIFF")]
        [GUITextAttribute("Differential")]
        eDifferential = 0,
        [Description("SEND")]
        [GUITextAttribute("SingleEnded")]
        eSingleEnded,
        [Description("IEPE")]
        [GUITextAttribute("Iepe")]
        eIepe,
        [Description("FWIR")]
        [GUITextAttribute("4WireRe")]
        e4WRes,
    }
}
