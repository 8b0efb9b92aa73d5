/*
 * DAC write modes, where Description holds VOLT or CURR for voltage or current.
 */
using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumDACWriteType
    {
        [Description("VOLT")]
        eDacWriteVolt,
        [Description("CURR")]
        eDacWriteCurr
    }
}
