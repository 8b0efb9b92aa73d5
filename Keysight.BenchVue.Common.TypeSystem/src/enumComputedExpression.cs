/*
 * Operators for computed channels. Each Description holds the operator symbol or function name,
 * such as + for eADD, 1/ for eFRACTION or sqrt for eSQRT.
 */
using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumComputedExpression
    {
        [Description("+")]
        eADD,
        [Description("-")]
        eSUBSTRACT,
        [Description("*")]
        eMULTIPLY,
        [Description("/")]
        eDIVIDE,
        [Description("1/")]
        eFRACTION,
        [Description("power")]
        ePOWER,
        [Description("sqrt")]
        eSQRT,
        [Description("poly")]
        ePOLY,
        [Description("avg")]
        eAVG,
        [Description("max")]
        eMAX,
        [Description("min")]
        eMIN,
        [Description("sdev")]
        eSDEV
    }
}
