using System;

namespace Keysight.BG1000A
{
    #region ENUMERATIONS
    /// <summary>
    /// This enum defines available window types
    /// </summary>
    public enum WindowType : int
    {
        /// <summary>
        /// No window
        /// </summary>
        NoWindow = 0,
        Hanning,
        BlackmanHarris,
        /// <summary>
        /// Explicit values leave gaps after BlackmanHarris (2); the numbers are likely passed on as
        /// codes, so existing members must keep their values.
        /// </summary>
        Hamming = 5,
        Flattop,
        Kaiser = 7
    }

    /// <summary>
    /// This enum defines available weighting filter
    /// </summary>
    public enum Weighting : int
    {
        None = 0,
        A,
        CCIR1k,
        CCIR2k,
        CCITT,
        CMessage
    }

    /// <summary>
    /// This enum defines available DFD filter
    /// </summary>
    public enum DFDType : int
    {
        /// <summary>
        /// Values are powers of two, so they could be combined as flags, though nothing shown
        /// combines them.
        /// </summary>
        DFD60268_2ndOrder = 2,
        DFD60268_3rdOrder = 4,
        DFD60118_2ndOrder = 8,
        DFD60118_3rdOrder = 16
    }

    /// <summary>
    /// This enum defines sampling rates
    /// </summary>
    public enum SamplingRate : int
    {
        /// <summary>
        /// The attribute carries the rate in hertz; the enum value 0 is only an index.
        /// </summary>
        [NumericEnum(NumericValue = 192e3)]
        SR192kHz = 0,
    }

    /// <summary>
    /// This enum defines available de-emphasis filter
    /// </summary>
    public enum DeEmphasis : int
    {
        None = 0
    }

    /// <summary>
    /// This enum defines available HPF
    /// </summary>
    public enum HPF : int
    {
        None = 0,
        /// <summary>
        /// Gaps in HPF and LPF numbering mean the values are fixed codes; do not renumber.
        /// </summary>
        HPF20Hz = 2,
        HPF400Hz = 10
    }

    /// <summary>
    /// This enum defines available LPF
    /// </summary>
    public enum LPF : int
    {
        None = 0,
        LPF3kHz = 2,
        LPF15kHz = 6,
        LPF20kHz = 7
    }

    /// <summary>
    /// This enum defines available measurement units
    /// </summary>
    public enum MeasurementUnit : int
    {
        dB = 0,
        Percent
    }

    /// <summary>
    /// This enum defines available level measurement unit
    /// </summary>
    public enum LevelMeasurementUnit : int
    {
        V = 0,
        dBV,
        dBu,
    }
    #endregion

    #region STRUCTURES
    /// <summary>
    /// Struct holding information about a peak
    /// </summary>
    public struct PeakDefinition<T>
    {
        /// <summary>
        /// Index of a peak in the array.
        /// </summary>
        public int PeakIndex { get; set; }

        /// <summary>
        /// Value of the peak in the array.
        /// </summary>
        public T PeakMagnitude { get; set; }

        /// <summary>
        /// Peak width of the peak in percentage in relative to the peak value.
        /// </summary>
        public T PeakWidthPercentage { get; set; }

        /// <summary>
        /// Peak width of the peak at a threshold.
        /// </summary>
        public T PeakWidthThreshold { get; set; }
    }
    #endregion
}
