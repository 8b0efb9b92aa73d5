/*
 * Scan channel settings that group the current measurement, its scaling and its alarm settings
 * with the functions the channel supports. MeasurementType can be set, but Measurement is
 * read-only.
 */
using System.Collections.Generic;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IScanChannelSettings : IChannelSettings
    {
        int Init();

        int CoupledChannelNo { get; }

        enumMeasurementType MeasurementType { get; set; }

        IBasicMeasurement Measurement { get; }

        IScaleSettings Scale { get; }

        IAlarmSettings AlarmSettings { get; }

        List<enumMeasurementType> SupportedFunctions { get; }
    }
}
