/*
 * Digitizer channel settings. They group the channel's measurement, sampling, signal conditioning
 * and trigger settings, together with a measurement type that can be changed and the list of
 * supported functions. Separate settable properties hold the measurement type and channel number
 * used for SCD.
 */
using System.Collections.Generic;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiChannelSettings : IChannelSettings
    {
        int Init();
        enumMeasurementType MeasurementType { get; set; }
        enumMeasurementType MeasurementTypeForSCD { get; set; }
        IDigiSignalBaseMeasurement Measurement { get; }       
        IDigiSampling Sampling { get; }
        IDigiSignalCondition SignalCondition { get; }
        IDigiTrigger TriggerCondition { get; }
        List<enumMeasurementType> SupportedFunctions { get; }   
        int PowerCoupleChannel { get; }
        int SCDChannelNo { get; set; }
        string ChannelLabel { get; set; }
    }
}
