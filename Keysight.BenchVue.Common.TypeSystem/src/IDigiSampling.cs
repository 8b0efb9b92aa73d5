/*
 * Digitizer sampling settings: filter mode, sample rate, sample count, and a pre-trigger count.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IDigiSampling : IBasicSettings
    {
        enumDigiFilterMode FilterMode { get; set; }

        double SampleRate { get; set; }

        int SampleCount { get; set; }

        int PreTrgCount { get; set; }
    }
}
