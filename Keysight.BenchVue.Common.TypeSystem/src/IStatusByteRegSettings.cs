/*
 * Status byte register view holding its condition plus short bit values for the standard
 * operation, standard event and alarm status registers.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IStatusByteRegSettings : IBasicSettings
    {
        IStatusSystemSettings Owner { get; }

        int Condition { get; }
        short StdOperationRegBit { get; }
        short StandardEventRegBit { get; }
        short AlarmStatusEventRegBit { get; }
    }
}
