/*
 * Groups the standard operation, status byte and alarm status registers of one DAQ, and each
 * register points back here through its Owner.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IStatusSystemSettings : IBasicSettings
    {
        IDAQ Owner { get; }

        IStandardOperationRegSettings StandardOperationRegister { get; }

        IStatusByteRegSettings StatusByteRegister { get; }

        IAlarmStatusRegisterSetting AlarmStatusRegister { get; }
    }
}
