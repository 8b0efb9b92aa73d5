/*
 * Alarm configuration for a channel. It holds the alarm slot the channel reports to, low and upper
 * limit checks that each have their own enable flag, and a pattern comparison.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IAlarmSettings : IBasicSettings
    {
        enumAlarmType AlarmType { get; set; }

        bool IsAlarmLowEnable { get; set; }
        bool IsAlarmUpperEnable { get; set; }
        double AlarmLowLimit { get; set; }
        double AlarmUpperLimit { get; set; }
        /// <summary>
        /// The pattern comparison uses PatternCompData and PatternCompMask. PatternCompType picks
        /// the test, and IsPatternCompEnable switches it on.
        /// </summary>
        uint PatternCompData { get; set; }
        uint PatternCompMask { get; set; }
        bool IsPatternCompEnable { get; set; }
        enumAlarmTestType PatternCompType { get; set; }
    }
}
