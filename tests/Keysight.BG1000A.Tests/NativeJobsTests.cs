/*
 * Drives the AudioMeasLib measurement functions with synthetic sine signals whose results can be
 * worked out by hand. Each test checks the returned status (0 on valid input, an ErrorCode value
 * on bad input) as well as the measured values. Tones builds a double signal from (frequency,
 * amplitude, phase) triples made by T, and F narrows it to float for the float overloads. Several
 * tests run both overloads on the same data. Expected values come from the tone amplitudes, and
 * each assertion's precision argument sets how many decimal places must agree.
 */
using System;
using System.Linq;
using Xunit;

namespace Keysight.BG1000A.Tests
{
    public class NativeJobsTests
    {
        /// <summary>
        /// At this rate a 1500 Hz tone fits exactly 128 cycles into 4096 samples, so it averages to
        /// zero over one record.
        /// </summary>
        const float Rate = 48000f;
        const uint Size = 4096;

        // Sum of sines: each tone is (frequency Hz, peak amplitude, phase degrees).
        static double[] Tones(uint n, double rate, params double[][] tones)
        {
            var x = new double[n];
            for (int i = 0; i < n; i++)
                foreach (var t in tones)
                    x[i] += t[1] * Math.Sin(2 * Math.PI * t[0] * i / rate + t[2] * Math.PI / 180);
            return x;
        }

        /// <summary>
        /// Float assertions in this file use fewer decimal places than the double ones checked on
        /// the same data.
        /// </summary>
        static float[] F(double[] x) { return x.Select(v => (float)v).ToArray(); }

        /// <summary>
        /// Phase defaults to 0 degrees, so T(f, a) is a plain sine.
        /// </summary>
        static double[] T(double f, double a, double ph = 0) { return new[] { f, a, ph }; }

        [Fact]
        public void FrequencyOfEachRecord()
        {
            // Two records of Size samples are laid end to end and the record count 2 is passed, so
            // freq gets one entry per record, in order.
            var data = F(Tones(Size, Rate, T(1000, 1)).Concat(Tones(Size, Rate, T(2500.5, 0.3))).ToArray());
            float[] freq;
            Assert.Equal(0, AudioMeasLib.MeasureFrequency(Rate, Size, 2, data, out freq));
            Assert.Equal(1000, freq[0], 1);
            Assert.Equal(2500.5, freq[1], 1);
        }

        [Fact]
        public void RmsVppAndDcOnFloatAndDouble()
        {
            var x = Tones(Size, Rate, T(1500, 1));
            float[] f;
            double[] d;
            Assert.Equal(0, AudioMeasLib.MeasureRMS(Rate, Size, 1, F(x), out f));
            // A unit-amplitude sine has RMS 1/√2 ≈ 0.7071. The double overload below must agree to
            // 6 places instead of 4.
            Assert.Equal(Math.Sqrt(0.5), f[0], 4);
            Assert.Equal(0, AudioMeasLib.MeasureRMS((double)Rate, Size, 1, x, out d));
            Assert.Equal(Math.Sqrt(0.5), d[0], 6);
            Assert.Equal(0, AudioMeasLib.MeasureVpp(Rate, Size, 1, F(x), out f));
            Assert.Equal(2, f[0], 3);
            Assert.Equal(0, AudioMeasLib.MeasureVpp((double)Rate, Size, 1, x, out d));
            Assert.Equal(2, d[0], 3);
            // The 0.25 offset is all that remains, because the 1500 Hz sine spans whole cycles and
            // averages out.
            Assert.Equal(0, AudioMeasLib.MeasureDC(Size, 1, F(x.Select(v => v + 0.25).ToArray()), out f));
            Assert.Equal(0.25, f[0], 4);
        }

        [Fact]
        public void SnrLeavesTheHarmonicsOut()
        {
            var x = F(Tones(Size, Rate, T(1000, 1), T(2000, 0.1), T(3700, 0.01)));
            float[] snr;
            // With a 1000 Hz fundamental, 2000 Hz is the 2nd harmonic and is left out when 5
            // harmonics are excluded. 3700 Hz is no multiple and counts as noise, giving
            // 20·log10(1/0.01) = 40 dB.
            Assert.Equal(0, AudioMeasLib.MeasureSNR(Rate, Size, 1, x, 5, MeasurementUnit.dB, out snr));
            Assert.Equal(40, snr[0], 1);
            // A count of 5 harmonics is accepted, but 21 is rejected with HarmonicCountExceedMax.
            Assert.Equal((ushort)ErrorCode.HarmonicCountExceedMax, AudioMeasLib.MeasureSNR(Rate, Size, 1, x, 21, MeasurementUnit.dB, out snr));
        }

        [Fact]
        public void ThdnLevelRatioAndSinad()
        {
            var x = Tones(Size, Rate, T(1000, 1), T(2000, 0.01));
            float[] ratio, level, sinad;
            Assert.Equal(0, AudioMeasLib.MeasureThdnLevel(Rate, Size, 1, F(x), out level));
            // The only distortion is the 2000 Hz tone of peak 0.01, so the level is its RMS,
            // 0.01/√2 ≈ 0.00707.
            Assert.Equal(0.01 / Math.Sqrt(2), level[0], 4);
            Assert.Equal(0, AudioMeasLib.MeasureThdnRatio(Rate, Size, 1, F(x), MeasurementUnit.Percent, out ratio));
            Assert.Equal(1, ratio[0], 2);
            Assert.Equal(0, AudioMeasLib.MeasureThdn((double)Rate, Size, 1, 0.0, x, MeasurementUnit.dB, LevelMeasurementUnit.dBV, out double[] r, out double[] l));
            // The same ratio in dB is 20·log10(0.01) = −40. The level in dBV is 20·log10(0.00707)
            // ≈ −43.0.
            Assert.Equal(-40, r[0], 1);
            Assert.Equal(20 * Math.Log10(0.01 / Math.Sqrt(2)), l[0], 1);
            Assert.Equal(0, AudioMeasLib.MeasureSinad(Rate, Size, 1, F(x), MeasurementUnit.dB, out sinad));
            Assert.Equal(40, sinad[0], 1);
            // This variant takes an extra 1000f argument matching the fundamental and must give
            // the same 40 dB.
            Assert.Equal(0, AudioMeasLib.MeasureSinad2(Rate, Size, 1, 1000f, F(x), MeasurementUnit.dB, out sinad));
            Assert.Equal(40, sinad[0], 1);
        }

        [Fact]
        public void ThdOverTheListedHarmonics()
        {
            var x = Tones(Size, Rate, T(1000, 1), T(2000, 0.01), T(3000, 0.005), T(4000, 0.1));
            var orders = new ushort[] { 2, 3 };
            float[] ratio, level, values;
            // Only orders 2 and 3 are counted, so the 4000 Hz tone at 0.1 is ignored. √(0.01² +
            // 0.005²) ≈ 0.01118, which is 1.118 %.
            Assert.Equal(0, AudioMeasLib.MeasureThdRatio(Rate, Size, 1, orders, F(x), MeasurementUnit.Percent, out ratio));
            Assert.Equal(100 * Math.Sqrt(0.01 * 0.01 + 0.005 * 0.005), ratio[0], 3);
            Assert.Equal(0, AudioMeasLib.MeasureThdLevel(Rate, Size, 1, orders, F(x), out level));
            Assert.Equal(Math.Sqrt(0.01 * 0.01 + 0.005 * 0.005) / Math.Sqrt(2), level[0], 4);
            // Returns one RMS value per listed order, in the order given.
            Assert.Equal(0, AudioMeasLib.GetHarmonicValues(Rate, Size, orders, F(x), out values));
            Assert.Equal(0.01 / Math.Sqrt(2), values[0], 4);
            Assert.Equal(0.005 / Math.Sqrt(2), values[1], 4);
            // Listing only order 4 picks up the 0.1 tone, giving 20·log10(0.1) = −20 dB.
            Assert.Equal(0, AudioMeasLib.MeasureThd((double)Rate, Size, 1, 0.0, new ushort[] { 4 }, x, MeasurementUnit.dB, LevelMeasurementUnit.V, out double[] r, out double[] l));
            Assert.Equal(-20, r[0], 2);
            Assert.Equal((ushort)ErrorCode.InvalidHarmonicInput, AudioMeasLib.MeasureThdRatio(Rate, Size, 1, new ushort[] { 21 }, F(x), MeasurementUnit.dB, out ratio));
        }

        [Fact]
        public void PhaseAndCrosstalkBetweenChannels()
        {
            var reference = F(Tones(Size, Rate, T(1000, 1)));
            float[] result;
            // The channel is the reference tone shifted by −30 degrees at half amplitude, and the
            // amplitude change must not affect the phase.
            Assert.Equal(0, AudioMeasLib.MeasurePhase(Rate, Size, 1, reference, F(Tones(Size, Rate, T(1000, 0.5, -30))), out result));
            Assert.Equal(-30, result[0], 2);
            // The 1000 Hz leakage of 0.01 against the unit reference gives −40 dB. The 5000 Hz
            // tone on the same channel is expected not to count.
            Assert.Equal(0, AudioMeasLib.MeasureXTalk(Rate, Size, 1, reference, F(Tones(Size, Rate, T(1000, 0.01), T(5000, 1))), MeasurementUnit.dB, out result));
            Assert.Equal(-40, result[0], 2);
            // A null reference array yields the nonzero status 214 rather than an exception.
            Assert.Equal(214, AudioMeasLib.MeasurePhase(Rate, Size, 1, null, reference, out result));
        }

        [Fact]
        public void DfdAndImdOfTwoTones()
        {
            float[] result;
            var dfd = F(Tones(Size, Rate, T(13000, 0.5), T(14000, 0.5), T(1000, 0.005)));
            // The 1000 Hz difference tone of 0.005 against the two tones' combined amplitude 1.0
            // gives the expected 0.5 %.
            Assert.Equal(0, AudioMeasLib.MeasureDFD(Rate, Size, 1, DFDType.DFD60268_2ndOrder, dfd, MeasurementUnit.Percent, out result));
            Assert.Equal(0.5, result[0], 3);
            var imd = F(Tones(8192, Rate, T(60, 0.8), T(7000, 0.2), T(6940, 0.002), T(7060, 0.002)));
            Assert.Equal(0, AudioMeasLib.MeasureIMD(Rate, 8192, 1, 7000, 60, imd, MeasurementUnit.Percent, out result));
            // The sidebands sit 60 Hz either side of the 7000 Hz tone and add as √2·0.002.
            // Relative to 0.2 that is about 1.414 %.
            Assert.Equal(100 * Math.Sqrt(2) * 0.002 / 0.2, result[0], 3);
            // A high tone of 60001 Hz and a low tone of 39 Hz are each rejected with their own
            // ErrorCode.
            Assert.Equal((ushort)ErrorCode.HigherFrequencyExceedMax, AudioMeasLib.MeasureIMD(Rate, 8192, 1, 60001, 60, imd, MeasurementUnit.dB, out result));
            Assert.Equal((ushort)ErrorCode.LowerFrequencyBelowMin, AudioMeasLib.MeasureIMD(Rate, 8192, 1, 7000, 39, imd, MeasurementUnit.dB, out result));
        }

        [Fact]
        public void LowPassFilterRemovesTheHighTone()
        {
            uint delay;
            Assert.Equal(0, AudioMeasLib.GetFilterDelay(SamplingRate.SR192kHz, LPF.LPF3kHz, HPF.None, Weighting.None, DeEmphasis.None, out delay));
            Assert.True(delay > 0);
            // The input is made delay samples longer than the Size passed to ApplyFilter. At 192
            // kHz a 375 Hz tone has a 512-sample period, so 4096 samples hold exactly 8 cycles.
            var x = F(Tones(Size + delay, 192000, T(375, 1), T(20000, 1)));
            float[] filtered;
            Assert.Equal(0, AudioMeasLib.ApplyFilter(SamplingRate.SR192kHz, Size, x, LPF.LPF3kHz, HPF.None, Weighting.None, DeEmphasis.None, out filtered));
            // An RMS of √0.5 means the 375 Hz unit sine passed the 3 kHz low-pass and the 20 kHz
            // tone did not.
            Assert.Equal(Math.Sqrt(0.5), Math.Sqrt(filtered.Average(v => v * v)), 3);
            Assert.Equal((ushort)ErrorCode.UnknownFilterType, AudioMeasLib.GetFilterDelay(SamplingRate.SR192kHz, (LPF)5, HPF.None, Weighting.None, DeEmphasis.None, out delay));
        }

        [Fact]
        public void WindowAndFft()
        {
            double[] windowed;
            // A Hanning window on a constant 2 is 0 at the first sample and the full 2 at sample
            // 128, the centre of 256.
            Assert.Equal(0, AudioMeasLib.ApplyWindowType(256u, Enumerable.Repeat(2.0, 256).ToArray(), WindowType.Hanning, out windowed));
            Assert.Equal(0, windowed[0], 6);
            Assert.Equal(2, windowed[128], 6);
            double[] re, im, freq;
            var x = Tones(1024, Rate, T(1500, 1));
            // The bin spacing is 48000/1024 = 46.875 Hz, so 1500 Hz lands exactly on bin 32. With
            // no window, a unit sine then has magnitude N/2 = 512 there.
            Assert.Equal(0, AudioMeasLib.ComputeFFT((double)Rate, 1024u, x, WindowType.NoWindow, out re, out im, out freq));
            int peak = Enumerable.Range(0, re.Length).OrderByDescending(k => re[k] * re[k] + im[k] * im[k]).First();
            Assert.Equal(1500, freq[peak]);
            Assert.Equal(512, Math.Sqrt(re[peak] * re[peak] + im[peak] * im[peak]), 3);
        }

        [Fact]
        public void ScopeMeasurementsOfAPulseTrain()
        {
            // 1 MS/s, period 1000 samples: 10-sample ramps, a 10 % overshoot for 5 samples after
            // each rise, 50 % crossings 300 samples apart.
            var x = new double[10000];
            for (int i = 0; i < x.Length; i++)
            {
                int p = i % 1000;
                // The position p within each 1000-sample period selects the segment, and 10000
                // samples hold 10 full periods.
                x[i] = p < 10 ? p / 10.0 : p < 15 ? 1.1 : p < 300 ? 1 : p < 310 ? 1 - (p - 300) / 10.0 : 0;
            }
            const double rate = 1e6;
            double v;
            // The waveform spans 0 up to the 1.1 overshoot.
            Assert.Equal(0, AudioMeasLib.MeasureVppScope(rate, 10000u, x, out v)); Assert.Equal(1.1, v, 6);
            Assert.Equal(0, AudioMeasLib.MeasurePosWidth(rate, 10000u, x, out v)); Assert.Equal(300e-6, v, 9);
            Assert.Equal(0, AudioMeasLib.MeasureNegWidth(rate, 10000u, x, out v)); Assert.Equal(700e-6, v, 9);
            // The 1.1 peak over the settled level 1 is a 10 % overshoot, while the falling edge
            // has none.
            Assert.Equal(0, AudioMeasLib.MeasureRiseOvershoot(rate, 10000u, x, out v)); Assert.Equal(10, v, 3);
            Assert.Equal(0, AudioMeasLib.MeasureFallOvershoot(rate, 10000u, x, out v)); Assert.Equal(0, v, 3);
            Assert.Equal(0, AudioMeasLib.MeasurePeriod(rate, 10000u, x, out v)); Assert.Equal(1e-3, v, 9);
            Assert.Equal(0, AudioMeasLib.MeasureFrequencyScope(rate, 10000u, x, out v)); Assert.Equal(1000, v, 3);
            // 300 µs high out of a 1 ms period is 30 %.
            Assert.Equal(0, AudioMeasLib.MeasureDutyCycle(rate, 10000u, x, out v)); Assert.Equal(30, v, 3);
            // The 10 % and 90 % points of a 10-sample ramp lie 1 and 9 samples in, 8 samples or 8
            // µs apart. The float overload must give the same for the fall.
            Assert.Equal(0, AudioMeasLib.MeasureRiseTime(rate, 10000u, x, out v)); Assert.Equal(8e-6, v, 9);
            Assert.Equal(0, AudioMeasLib.MeasureFallTime((float)rate, 10000u, F(x), out float f)); Assert.Equal(8e-6, (double)f, 7);
        }
    }
}
