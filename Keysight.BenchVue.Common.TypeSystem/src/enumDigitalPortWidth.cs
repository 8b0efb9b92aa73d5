/*
 * Digital port widths. The values 1, 2 and 4 match the size in bytes of a byte, a word and a long
 * word.
 */
using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumDigitalPortWidth
    {
        /// <summary>
        /// Description holds the width token and GUITextAttribute holds the UI string key.
        /// </summary>
        [Description("BYTE")]
        [GUITextAttribute("STR_Byte")]
        eByte = 1,
        [Description("WORD")]
        [GUITextAttribute("STR_Word")]
        eWord = 2,
        [Description("LWORd")]
        [GUITextAttribute("STR_LWord")]
        eLWord = 4
    }
}
