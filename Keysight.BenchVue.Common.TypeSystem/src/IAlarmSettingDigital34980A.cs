/*
 * Alarm settings that add separate pattern-comparison data and mask values for the word and the
 * long word.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IAlarmSettingDigital34980A : IAlarmSettings
    {
        uint PatternCompDataWord { get; set; }
        uint PatternCompDataLWord { get; set; }
        uint PatternCompMaskWord { get; set; }
        uint PatternCompMaskLWord { get; set; }
    }
}
