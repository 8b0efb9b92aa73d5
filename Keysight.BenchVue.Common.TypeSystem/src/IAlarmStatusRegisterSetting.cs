/*
 * Alarm status register view that points back to its status system. Event and condition are
 * read-only, and the event enable value can be written.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IAlarmStatusRegisterSetting : IBasicSettings
    {
        IStatusSystemSettings Owner { get; }

        int Event { get; }

        int EnableEvent { get; set; }
        
        int Condition { get; }
    }
}
