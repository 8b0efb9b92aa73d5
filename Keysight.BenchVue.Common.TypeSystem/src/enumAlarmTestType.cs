/*
 * Alarm test kinds. GUITextAttribute gives each member a UI string key, and members are numbered
 * from 0 in the order listed.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumAlarmTestType
    {
        [GUITextAttribute("STR_Off")]
        eOff,
        [GUITextAttribute("STR_High")]
        eHigh,
        [GUITextAttribute("STR_Low")]
        eLow,
        [GUITextAttribute("STR_HighLow")]
        eHighLow,
        [GUITextAttribute("STR_Within")]
        eWithinHighLow,
        [GUITextAttribute("STR_DeltaStabilizes")]
        eStablizeWithin,
        [GUITextAttribute("STR_DeltaDestabilizes")]
        eDestablizeOutSide,
        /// <summary>
        /// Only eEqual and eNotEqual carry a Description, holding the short tokens EQU and NEQ.
        /// Code that reads Description finds one on these two members alone.
        /// </summary>
        [GUITextAttribute("STR_Equal")]
        [System.ComponentModel.Description("EQU")]
        eEqual,
        [GUITextAttribute("STR_NotEqual")]
        [System.ComponentModel.Description("NEQ")]
        eNotEqual
    }
}
