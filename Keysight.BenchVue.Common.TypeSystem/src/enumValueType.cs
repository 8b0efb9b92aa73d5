/*
 * Five value kinds, with None = 0 as the default.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
	public enum enumValueType
	{
        None,
        Channel,
		Background,
        FontColor,
        AlarmColor
	}
}
