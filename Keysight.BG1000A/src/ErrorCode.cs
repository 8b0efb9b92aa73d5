/*
 * Numeric error codes for the library, each carrying a Description attribute with its user-facing
 * text; callers such as FindPeaks cast a member to ushort and return it as their status. Values
 * are grouped by range: 0 to 5 general, 100 to 106 license, 201 to 222 analysis. Every value stays
 * below 65536, so the ushort cast never truncates.
 */
using System.ComponentModel;

namespace Keysight.BG1000A
{
    /// <summary>
    /// This enum defines general error codes
    /// </summary>
    public enum ErrorCode : int
    {
        /// <summary>
        /// Zero is the success status; FindPeaks and FindValleys return it after their scans even
        /// when no peak or valley was found.
        /// </summary>
        [Description("No error.")]
        NoError = 0,
        [Description("Frequency Error.")]
        FrequencyError = 1,
        [Description("Invalid Input Parameter.")]
        InvalidParameter = 2,
        [Description("Unknown Filter Type.")]
        UnknownFilterType = 3,
        /// <summary>
        /// Returned when a measurement is asked for a data type other than float or double.
        /// </summary>
        [Description("Out of memory.")]
        OutOfMemory = 4,
        [Description("Insufficient Samples.")]
        InsufficientSamples = 5,

        #region License
        /// <summary>
        /// License failures start at 100, so they never overlap the general or analysis ranges.
        /// </summary>
        [Description("No license.")]
        NoLicense = 100,
        [Description("License server connection lost.")]
        LicenseServerConnectionLost = 101,
        [Description("Only 64-bit environment is supported.")]
        CanBeUsedIn64Bit = 102,
        [Description("Could not find any license provider.")]
        CannotFindAnyLicenseProvider = 103,
        [Description("Could not find FloLicenseProvider.dll file.")]
        CannotFindFloLicenseProviderDll = 104,
        [Description("Undefined license error.")]
        UnhandledLicenseError = 105,
        [Description("Support subscription expired. Contact Keysight to renew your software subscription service or downgrade the software to the previous version.")]
        BeyondSupportSubscriptionDate = 106,
        #endregion

        #region Analysis Errors
        /// <summary>
        /// Input-validation failures for the analysis routines start at 201.
        /// </summary>
        [Description("Sample size less than minimum value.")]
        SampleSizeLessThanMin = 201,
        [Description("Sample size exceed maximum value.")]
        SampleSizeExceedMax = 202,
        [Description("Sample size not power of two.")]
        SampleSizeNotPowerOfTwo = 203,
        [Description("Number of measurements less than 1.")]
        MeasCountLessThanMin = 204,
        [Description("Insufficient input data.")]
        InsufficientInputDataLength = 205,
        [Description("Insufficient reference data.")]
        InsufficientReferenceDataLength = 206,
        [Description("Sample rate must be positive.")]
        SampleRateNotValid = 207,
        [Description("Sample rate not supported.")]
        SampleRateNotSupported = 208,
        [Description("Input data must include filter delay.")]
        DataNotIncludeFilterDelay = 209,
        /// <summary>
        /// The allowed harmonic orders 2 through 20 give at most 19 components, which is the array
        /// limit stated for HarmonicComponentsArrayExceedMax.
        /// </summary>
        [Description("Invalid harmonic components input. Harmonic components must be between 2 and 20.")]
        InvalidHarmonicInput = 210,
        [Description("Harmonic count exceed maximum value of 20.")]
        HarmonicCountExceedMax = 211,
        [Description("Input data array cannot be null.")]
        InputDataArrayIsNull = 212,
        [Description("Measurement array cannot be null.")]
        MeasurementArrayIsNull = 213,
        [Description("Reference channel data array cannot be null.")]
        RefChannelDataArrayIsNull = 214,
        [Description("Harmonic components array size exceed maximum of 19.")]
        HarmonicComponentsArrayExceedMax = 215,
        /// <summary>
        /// No member uses 216; numbering continues at 217.
        /// </summary>
        [Description("Harmonic components array cannot be null.")]
        HarmonicComponentsArrayIsNull = 217,
        /// <summary>
        /// FindPeaks and FindValleys return this when the input array is null, once the license
        /// check has passed.
        /// </summary>
        [Description("Numbers array cannot be null.")]
        NumbersArrayIsNull = 218,
        /// <summary>
        /// These four frequency limits bound the higher frequency to 2 kHz through 60 kHz and the
        /// lower frequency to 40 Hz through 500 Hz, as their descriptions state.
        /// </summary>
        [Description("Higher frequency exceed maximum value of 60 kHz.")]
        HigherFrequencyExceedMax = 219,
        [Description("Higher frequency is less than minimum value of 2 kHz.")]
        HigherFrequencyBelowMin = 220,
        [Description("Lower frequency exceed the maximum value of 500 Hz.")]
        LowerFrequencyExceedMax = 221,
        [Description("Lower frequency is less than minimum value of 40 Hz.")]
        LowerFrequencyBelowMin = 222
        #endregion
    }
}
