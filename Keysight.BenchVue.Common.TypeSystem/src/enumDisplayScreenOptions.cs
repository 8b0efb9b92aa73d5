/*
 * Display screen choices: Graphics, which is 0, or Monitor.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumDisplayScreenOptions
    {
        Graphics = 0,
        Monitor
    }
}
