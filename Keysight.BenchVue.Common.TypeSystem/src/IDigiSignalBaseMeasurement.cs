/*
 * Base for digitizer measurements. It is tied to its owning digitizer channel and has a fixed type
 * and an adjustable range.
 */
using System;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiSignalBaseMeasurement : IBasicSettings
    {
        IDigiChannelSettings Owner { get; }

        enumMeasurementType MeasurementType { get; }

        double Range { get; set; }
    }
}
