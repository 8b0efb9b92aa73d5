/*
 * Digitizer input coupling, with eAC pinned to 0. Description and GUI text both read AC or DC.
 */
using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumDigiCoupling
    {
        [Description("AC")]
        [GUITextAttribute("AC")]
        eAC = 0,
        [Description("DC")]
        [GUITextAttribute("DC")]
        eDC,
    }
}
