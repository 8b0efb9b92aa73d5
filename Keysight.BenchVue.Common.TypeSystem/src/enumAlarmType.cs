/*
 * Alarm targets for a channel: four numbered alarms, a software alarm, and eNone. GUITextAttribute
 * supplies the display text for each.
 */
using System.ComponentModel;
using System.Xml.Serialization;


namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumAlarmType
    {
        /// <summary>
        /// Description holds the alarm number as text, and only the four numbered members have one.
        /// </summary>
        [GUITextAttribute("Alarm 1")]
        [Description("1")]
        eAlarm1,
        [GUITextAttribute("Alarm 2")]
        [Description("2")]
        eAlarm2,
        [GUITextAttribute("Alarm 3")]
        [Description("3")]
        eAlarm3,
        [GUITextAttribute("Alarm 4")]
        [Description("4")]
        eAlarm4,
        [GUITextAttribute("SW Alarm")]
        eSWAlarm,
        [GUITextAttribute("STR_None")]
        eNone,              //Added to Not check the Alart Limits for channel.
    }
}
