/*
 * Each library call returns a status and writes its results to an out array; Report prints the
 * values when the status is 0 and otherwise the library's message for that code.
 */
using System;
using Keysight.BG1000A;

// Generates a 1 kHz tone with a little second and third harmonic distortion and measures it.
class Program
{
    static void Main()
    {
        const float rate = 48000f;
        // 8192 samples at 48 kHz span about 0.17 s, roughly 171 cycles of the tone.
        const uint size = 8192;
        var tone = new float[size];
        for (int i = 0; i < size; i++)
        {
            double t = i / (double)rate;
            // Harmonics at 0.003 and 0.001 of the fundamental give a distortion of sqrt(0.003² +
            // 0.001²) ≈ 0.32 %, about 50 dB below the tone, and an RMS near 0.707.
            tone[i] = (float)(Math.Sin(2 * Math.PI * 1000 * t) + 0.003 * Math.Sin(2 * Math.PI * 2000 * t) + 0.001 * Math.Sin(2 * Math.PI * 3000 * t));
        }

        float[] frequency, rms, thdn, sinad;
        Report("Frequency (Hz)", AudioMeasLib.MeasureFrequency(rate, size, 1, tone, out frequency), frequency);
        Report("RMS (V)", AudioMeasLib.MeasureRMS(rate, size, 1, tone, out rms), rms);
        Report("THD+N (%)", AudioMeasLib.MeasureThdnRatio(rate, size, 1, tone, MeasurementUnit.Percent, out thdn), thdn);
        Report("SINAD (dB)", AudioMeasLib.MeasureSinad(rate, size, 1, tone, MeasurementUnit.dB, out sinad), sinad);
        float[] harmonics;
        Report("Harmonics 2, 3 (V)", AudioMeasLib.GetHarmonicValues(rate, size, new ushort[] { 2, 3 }, tone, out harmonics), harmonics);
    }

    static void Report(string name, ushort status, float[] values)
    {
        Console.WriteLine(status == 0
            ? string.Format("{0}: {1}", name, string.Join(", ", values))
            : string.Format("{0}: error {1}, {2}", name, status, AudioMeasLib.GetErrorMessage(status)));
    }
}
