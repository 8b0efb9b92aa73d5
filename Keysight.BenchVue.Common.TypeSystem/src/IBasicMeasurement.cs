/*
 * Measurement settings shared by scan channels: a fixed measurement type, a range with an
 * auto-range switch, and a resolution held as a string.
 */
using System;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IBasicMeasurement : IBasicSettings
    {
        IScanChannelSettings Owner { get; }

        enumMeasurementType MeasurementType { get; }

        double Range { get; set; }

        bool IsAutoRange { get; set; }

        string Resolution { get; set; }
    }
}
