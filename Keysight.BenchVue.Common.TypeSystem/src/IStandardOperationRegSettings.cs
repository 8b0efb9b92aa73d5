/*
 * Standard operation register view. Event and condition are read-only and the enable value can be
 * written; three short values give the config, setting and ACAL change bits.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IStandardOperationRegSettings : IBasicSettings
    {
        IStatusSystemSettings Owner { get; }

        int Event { get; }

        int Condition { get; }

        int EnableEvent { get; set; }

        short ConfigChangeBit { get; }
        short SettingChangeBit { get; }
        short ACALChangeBit { get; }
    }
}
