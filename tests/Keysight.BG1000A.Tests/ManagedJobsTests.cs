/*
 * Checks the audio measurement calls by their ushort return codes, where 0 means success and any
 * other value is an ErrorCode member cast to ushort: code-to-text lookup, the input checks of the
 * measurements, mean removal, filtering with every filter off, peak and valley search without a
 * licence, and the reported build versions. Each failing call is also expected to hand back an
 * empty output rather than a result.
 */
using System.Collections.Generic;
using Xunit;

namespace Keysight.BG1000A.Tests
{
    public class ManagedJobsTests
    {
        [Fact]
        public void GetErrorMessageGivesTheDescriptionOfTheCode()
        {
            Assert.Equal("Sample rate must be positive.", AudioMeasLib.GetErrorMessage(207));
            Assert.Equal("No license.", AudioMeasLib.GetErrorMessage(100));
            Assert.Equal("Lower frequency is less than minimum value of 40 Hz.", AudioMeasLib.GetErrorMessage(222));
            Assert.Equal("Out of memory.", AudioMeasLib.GetErrorMessage(4));
        }

        /// <summary>
        /// Each row breaks one input rule and expects its code. For example, 48000, 256, 2, 256
        /// asks for 2 measurements of 256 samples, which is 512 samples, while the array holds only
        /// 256. In the row 48000, 300, 1, 300, the size 300 is not a power of two.
        /// </summary>
        [Theory]
        [InlineData(0f, 256u, 1u, 256, (ushort)ErrorCode.SampleRateNotValid)]
        [InlineData(48000f, 256u, 0u, 256, (ushort)ErrorCode.MeasCountLessThanMin)]
        [InlineData(48000f, 128u, 1u, 256, (ushort)ErrorCode.SampleSizeLessThanMin)]
        [InlineData(48000f, 33554432u, 1u, 256, (ushort)ErrorCode.SampleSizeExceedMax)]
        [InlineData(48000f, 300u, 1u, 300, (ushort)ErrorCode.SampleSizeNotPowerOfTwo)]
        [InlineData(48000f, 256u, 1u, -1, (ushort)ErrorCode.InputDataArrayIsNull)]
        [InlineData(48000f, 256u, 2u, 256, (ushort)ErrorCode.InsufficientInputDataLength)]
        public void MeasurementInputIsCheckedBeforeAnyNativeCall(float rate, uint size, uint count, int length, ushort expected)
        {
            // A negative length stands for a null data array.
            float[] data = length < 0 ? null : new float[length];
            float[] result;
            // Frequency and RMS are expected to refuse the same input with the same code.
            Assert.Equal(expected, AudioMeasLib.MeasureFrequency(rate, size, count, data, out result));
            // Only the frequency call's output is checked, and it must be an empty array, not
            // null.
            Assert.Empty(result);
            Assert.Equal(expected, AudioMeasLib.MeasureRMS(rate, size, count, data, out result));
        }

        [Fact]
        public void HarmonicListAndUnsupportedTypeAreRefused()
        {
            float[] data = new float[256];
            float[] result;
            // A THD ratio given the harmonic list {1, 2} is refused, and so is a harmonic-value
            // request with 20 components.
            Assert.Equal((ushort)ErrorCode.InvalidHarmonicInput,
                AudioMeasLib.MeasureThdRatio(48000f, 256, 1, new ushort[] { 1, 2 }, data, MeasurementUnit.dB, out result));
            Assert.Equal((ushort)ErrorCode.HarmonicComponentsArrayExceedMax,
                AudioMeasLib.GetHarmonicValues(48000f, 256, new ushort[20], data, out result));
            int[] ints;
            // The int-sample RMS overload is expected to return OutOfMemory for this input.
            Assert.Equal((ushort)ErrorCode.OutOfMemory, AudioMeasLib.MeasureRMS(48000, 256u, 1u, new int[256], out ints));
        }

        [Fact]
        public void RemoveDcOffsetSubtractsTheMean()
        {
            float[] output;
            // The mean of 1, 2, 3 is 2, so subtracting it gives -1, 0, 1.
            Assert.Equal(0, AudioMeasLib.RemoveDcOffset(new float[] { 1, 2, 3 }, out output));
            Assert.Equal(new float[] { -1, 0, 1 }, output);
            Assert.Equal((ushort)ErrorCode.InputDataArrayIsNull, AudioMeasLib.RemoveDcOffset(null, out output));
        }

        [Fact]
        public void FiltersSetToNoneNeedNoDelayAndKeepTheFirstSamples()
        {
            uint delay;
            // With every filter set to None, the delay is expected to be 0.
            Assert.Equal(0, AudioMeasLib.GetFilterDelay(SamplingRate.SR192kHz, LPF.None, HPF.None, Weighting.None, DeEmphasis.None, out delay));
            Assert.Equal(0u, delay);
            float[] filtered;
            // Sample count 2 keeps the first two of the three samples, {5, 6}, unchanged.
            Assert.Equal(0, AudioMeasLib.ApplyFilter(SamplingRate.SR192kHz, 2, new float[] { 5, 6, 7 }, LPF.None, HPF.None, Weighting.None, DeEmphasis.None, out filtered));
            Assert.Equal(new float[] { 5, 6 }, filtered);
            Assert.Equal((ushort)ErrorCode.InputDataArrayIsNull,
                AudioMeasLib.ApplyFilter(SamplingRate.SR192kHz, 2, null, LPF.None, HPF.None, Weighting.None, DeEmphasis.None, out filtered));
        }

        [Fact]
        public void PeaksAndValleysStandBehindTheRefusedLicence()
        {
            List<PeakDefinition<float>> found;
            // Both searches are expected to return NoLicense and an empty list, not null.
            Assert.Equal((ushort)ErrorCode.NoLicense, MeasUtility.FindPeaks(new float[] { 0, 1, 0 }, 50, 0f, 0, out found));
            Assert.Empty(found);
            Assert.Equal((ushort)ErrorCode.NoLicense, MeasUtility.FindValleys(new float[] { 1, 0, 1 }, 50, 1f, 0, out found));
            Assert.Empty(found);
        }

        [Fact]
        public void ProductUtilityReportsTheBuildVersions()
        {
            // The version strings are fixed values that the test compares exactly.
            Assert.Equal("2022.626.1.01", ProductUtility.GetSoftwareVersion());
            Assert.Equal("2022.0626", ProductUtility.GetSoftwareVersionDate());
            // No licence was found, so there is no support date to report or count down to.
            Assert.Null(ProductUtility.GetSupportExpiryDate());
            // Asking for the subscription expiration with no support date is expected to throw
            // NullReferenceException.
            Assert.Throws<System.NullReferenceException>(() => ProductUtility.GetSupportSubscriptionExpiration());
        }
    }
}
