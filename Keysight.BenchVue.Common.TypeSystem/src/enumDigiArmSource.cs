/*
 * Digitizer arm sources. Description holds the short token, IMM for immediate or SWE for scan
 * sweep.
 */
using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumDigiArmSource
    {
        [Description("IMM")]
        [GUITextAttribute("STR_Imm")]
        eImm = 0,
        [Description("SWE")]
        [GUITextAttribute("Scan Sweep")]
        eScanSweep,
    }
}
