/*
 * Lower frequency limit choices. Description holds each limit as a scientific-notation string such
 * as +2.00000000E+01, and GUITextAttribute holds the display label for Slow, Medium or Fast.
 */
using System.ComponentModel;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumLowerFrequencyLimit
    {
        /// <summary>
        /// 3 Hz Slow.
        /// </summary>
        [Description("+3.00000000E+00")]
        [GUITextAttribute("3 Hz(Slow)")]        
        Slow,
        /// <summary>
        /// 20 Hz Med.
        /// </summary>
        [Description("+2.00000000E+01")]
        [GUITextAttribute("20 HZ(Med)")]
        Medium,
        /// <summary>
        /// 200 Hz
        /// </summary>
        [Description("+2.00000000E+02")]
        [GUITextAttribute("200 HZ(Fast)")]
        Fast
    }
}
