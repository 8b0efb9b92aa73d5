/*
 * Wraps a native audio and waveform measurement library for managed callers, and most methods
 * report their outcome as a UInt16 status where 0 means success. Public methods first validate the
 * sample rate, the record size, the harmonic lists and the data length. They then cut the flat
 * input array into measCount consecutive records of sampleSize samples and call a native routine
 * once per record, often through a private helper that builds the settings struct and the scratch
 * buffers. Generic methods pick the float imports or the double imports by testing the runtime
 * array type, and they leave an OutOfMemory status when T is neither. GetErrorMessage turns any
 * returned status back into text, and the class keeps no state between calls.
 */
using Keysight.Flo.Licensing.Api;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace Keysight.BG1000A
{
    /// <summary>
    /// AudioMeasLib class
    /// </summary>
    public class AudioMeasLib
    {
        #region Private Variables, data types and DLL Imports

        /// <summary>
        /// Caps two things: the highest harmonic order that VerifyHarmonicComponents accepts, and
        /// the harmonicsCount that MeasureSNR accepts. The check on the length of the harmonic list
        /// uses one less than this value, so a list may hold at most 19 orders.
        /// </summary>
        private const int MAX_HARMONICS_SUPPORTED = 20;
        /// <summary>
        /// 16777216 is 2^24 and MinSampleSize is 2^8, so both bounds are themselves powers of two
        /// and pass IsPowerOfTwo. A valid sampleSize is therefore one of 256, 512, 1024 and so on,
        /// up to 16777216.
        /// </summary>
        private const int MaxSampleSize = 16777216;
        private const int MinSampleSize = 256;
        /// <summary>
        /// A measCount of 0 fails VerifyInputParameters against this minimum before any record
        /// buffer is allocated, so the per-record loops always run at least once after validation.
        /// </summary>
        private const int MinMeasCount = 1;
        /// <summary>
        /// This constant and the next three bound the two tone frequencies that MeasureIMD accepts.
        /// The limits are inclusive, because only values strictly above a maximum or strictly below
        /// a minimum are refused; 2000 and 60000 both pass.
        /// </summary>
        private const float MaxHigherFreq = 60.0F * 1000; //60kHz
        private const float MinHigherFreq = 2.0F * 1000;//2kHz
        /// <summary>
        /// For the lower tone, 40 and 500 both pass, while 39.9 returns LowerFrequencyBelowMin and
        /// 500.1 returns LowerFrequencyExceedMax.
        /// </summary>
        private const float MinLowerFreq = 40;
        private const float MaxLowerFreq = 500;

        // Data types
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct Amstruc
        {
            /// <summary>
            /// Sequential layout hands the fields to native code in declaration order. Reordering
            /// these fields or changing their types changes what the native routine reads for the
            /// rate, the size and the range.
            /// </summary>
            public float SamplingRate;
            public uint SampleSize;
            public UInt16 range;
        };

        /// <summary>
        /// Same layout as Amstruc but with a double sampling rate. It is passed only to imports
        /// bound to AudioMeasDouble.dll, and each generic method fills it in its double[] branch.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct AmstrucDouble
        {
            public double SamplingRate;
            public uint SampleSize;
            public UInt16 range;
        };
        /// <summary>
        /// Carries the two IMD tone frequencies, higher first. Only measureImd builds it, from
        /// arguments that MeasureIMD has already range-checked, and it is passed by ref to
        /// measure_IMD.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct Amimdstruc
        {
            public float Higherfrequency;
            public float Lowerfrequency;
        };

        //DLL Imports
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "getMeasVersion")]
        private static extern UInt16 getMeasVersion(byte[] pVer, UInt32 dSize);
        /// <summary>
        /// The float imports that take an Amstruc by ref follow one pattern: an input record,
        /// caller-allocated scratch arrays of sampleSize entries, a result written through a ref
        /// argument, and a status return that callers treat as success only when it is 0.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_freq(ref Amstruc pSettingInfo, [In] float[] pinData,
              [Out] float[] pTempBuff, ref float pResult);

        /// <summary>
        /// MeasureRMS uses this for float records. The scratch array passed as pTempBuff is
        /// allocated once per MeasureRMS call and reused for every record.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_rms(ref Amstruc pSettingInfo, [In] float[] pinData,
              [Out] float[] pTempBuff, ref float pResult);

        /// <summary>
        /// The double variants are exported under the same names by AudioMeasDouble.dll. EntryPoint
        /// binds each one to its export, so the C# name can carry a _double suffix without changing
        /// the native symbol.
        /// </summary>
        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_rms")]
        private static extern UInt16 measure_rms_double(ref AmstrucDouble pSettingInfo, [In] double[] pinData,
              [Out] double[] pTempBuff, ref double pResult);

        /// <summary>
        /// Called by MeasureVpp for float records, with the same record and scratch-buffer sizes as
        /// measure_rms.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_vpp(ref Amstruc pSettingInfo, [In] float[] pinData,
              [Out] float[] pTempBuff, ref float pResult);

        /// <summary>
        /// The double counterpart used by MeasureVpp; it takes an AmstrucDouble and double arrays.
        /// </summary>
        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_vpp")]
        private static extern UInt16 measure_vpp_double(ref AmstrucDouble pSettingInfo, [In] double[] pinData,
              [Out] double[] pTempBuff, ref double pResult);

        /// <summary>
        /// Unlike rms and vpp, this routine takes no scratch buffer. MeasureDC passes only the
        /// settings, the record and the ref result.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_dc(ref Amstruc pSettingInfo, [In] float[] pinData,
              ref float pResult);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 data_int2float(ref Amstruc pSettingInfo, [In] Int32[] pinData,
              [Out] float[] poutData, float MaxADCValue, float preadcGain, float MaxADCVoltage,
              float RangeCompensationFactor, float RangeGainFactor);

        /// <summary>
        /// ApplyWindowType calls this with a coefficient buffer and a result buffer, each sized to
        /// sampleSize. The window type goes in as the numeric value of the WindowType enum, and the
        /// returned ENBW is not used by the caller.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 apply_window(ref Amstruc pSettingInfo, [In] float[] pinData,
              ref UInt16 pTypeOfWindow, [In] float[] pWindowCoefficientBuff,
              [Out] float[] pResult, ref float pENBW);

        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "apply_window")]
        private static extern UInt16 apply_window_double(ref AmstrucDouble pSettingInfo, [In] double[] pinData,
              ref UInt16 pTypeOfWindow, [In] double[] pWindowCoefficientBuff,
              [Out] double[] pResult, ref double pENBW);

        /// <summary>
        /// Writes the real and imaginary parts into two arrays of sampleSize entries each.
        /// ComputeFFT keeps only the lower half of each array.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 compute_fft(ref Amstruc pSettingInfo, [In] float[] pinData,
              [Out] float[] prealOutput, [Out] float[] pimgOutput);

        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "compute_fft")]
        private static extern UInt16 compute_fft_double(ref AmstrucDouble pSettingInfo, [In] double[] pinData,
              [Out] double[] prealOutput, [Out] double[] pimgOutput);

        /// <summary>
        /// The scope-style imports take the rate and the size as plain values instead of a settings
        /// struct. Each one writes its single result into element 0 of a one-element array that the
        /// caller allocates.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_vpp_scope(float sampleRate, UInt32 sSize,
              [In] float[] pinData, [Out] float[] posWidth);

        /// <summary>
        /// The double counterpart of measure_vpp_scope. The remaining scope imports below come in
        /// the same float/double pairs, called from the matching generic public methods.
        /// </summary>
        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_vpp_scope")]
        private static extern UInt16 measure_vpp_scope_double(double sampleRate, UInt32 sSize,
              [In] double[] pinData, [Out] double[] posWidth);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_pos_width(float sampleRate, UInt32 sSize,
              [In] float[] pinData, [Out] float[] posWidth);

        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_pos_width")]
        private static extern UInt16 measure_pos_width_double(double sampleRate, UInt32 sSize,
              [In] double[] pinData, [Out] double[] posWidth);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_neg_width(float sampleRate, UInt32 sSize,
              [In] float[] pinData, [Out] float[] negWidth);

        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_neg_width")]
        private static extern UInt16 measure_neg_width_double(double sampleRate, UInt32 sSize,
              [In] double[] pinData, [Out] double[] negWidth);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_rise_overshoot(float sampleRate, UInt32 sSize,
              [In] float[] pinData, [Out] float[] riseOvershoot);

        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_rise_overshoot")]
        private static extern UInt16 measure_rise_overshoot_double(double sampleRate, UInt32 sSize,
              [In] double[] pinData, [Out] double[] riseOvershoot);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_fall_overshoot(float sampleRate, UInt32 sSize,
              [In] float[] pinData, [Out] float[] fallOvershoot);

        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_fall_overshoot")]
        private static extern UInt16 measure_fall_overshoot_double(double sampleRate, UInt32 sSize,
              [In] double[] pinData, [Out] double[] fallOvershoot);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_period(float sampleRate, UInt32 sSize,
              [In] float[] pinData, [Out] float[] period);

        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_period")]
        private static extern UInt16 measure_period_double(double sampleRate, UInt32 sSize,
              [In] double[] pinData, [Out] double[] period);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_freq_scope(float sampleRate, UInt32 sSize,
              [In] float[] pinData, [Out] float[] freqScope);

        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_freq_scope")]
        private static extern UInt16 measure_freq_scope_double(double sampleRate, UInt32 sSize,
              [In] double[] pinData, [Out] double[] freqScope);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_duty_cycle(float sampleRate, UInt32 sSize,
              [In] float[] pinData, [Out] float[] dutyCycle);

        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_duty_cycle")]
        private static extern UInt16 measure_duty_cycle_double(double sampleRate, UInt32 sSize,
              [In] double[] pinData, [Out] double[] dutyCycle);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_fall_time(float sampleRate, UInt32 sSize,
              [In] float[] pinData, [Out] float[] fallTime);

        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_fall_time")]
        private static extern UInt16 measure_fall_time_double(double sampleRate, UInt32 sSize,
              [In] double[] pinData, [Out] double[] fallTime);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 measure_rise_time(float sampleRate, UInt32 sSize,
              [In] float[] pinData, [Out] float[] riseTime);

        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_rise_time")]
        private static extern UInt16 measure_rise_time_double(double sampleRate, UInt32 sSize,
              [In] double[] pinData, [Out] double[] riseTime);

        [DllImport("C:\\TFS\\BenchVue_Apps\\DAQApp\\Investigation\\Ant-Man_16MEnabled\\src\\Debug\\ScopeLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 TestPostProcess2([In]float[] pinData);

        [DllImport("C:\\TFS\\BenchVue_Apps\\DAQApp\\Investigation\\Ant-Man_16MEnabled\\src\\Debug\\ScopeLib.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 TestPostProcess();

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 compute_fft_magnitude(ref Amstruc pSettingInfo, [In] float[] prealData,
              [In] float[] pimgData, [Out] float[] pResult, ref float pPeakValue, ref UInt32 pPeakBin);

         [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt16 compute_fft_phase(ref Amstruc pSettingInfo, [In] float[] prealData,
              [In] float[] pimgData, [Out] float[] pResult);

        /// <summary>
        /// The only caller is measureThdn. It passes three scratch arrays of sampleSize entries and
        /// receives the THD+N ratio, the THD+N level and SINAD through the three ref arguments, in
        /// that order.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_thdn")]
         private static extern UInt16 measure_THDN(ref Amstruc pSettingInfo, float customFreq,
              [In] float[] pinData, [Out] float[] pTempBuff1, [Out] float[] pTempBuff2, [Out] float[] pTempBuff3, ref float pTHDNratio, ref float pTHDNlevel, ref float pSINAD);

        /// <summary>
        /// Double counterpart of measure_THDN; the custom frequency and all three results are
        /// doubles here.
        /// </summary>
        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_thdn")]
         private static extern UInt16 measure_THDN_double(ref AmstrucDouble pSettingInfo, double customFreq,
              [In] double[] pinData, [Out] double[] pTempBuff1, [Out] double[] pTempBuff2, [Out] double[] pTempBuff3, ref double pTHDNratio, ref double pTHDNlevel, ref double pSINAD);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "unit_conversion_vrms")]
        private static extern UInt16 unitConversion_Vrms([In] float[] pinData, ref UInt32 pDataSize, ref UInt16 conversionType, ref float referanceVoltage, ref float calibratorLevel, ref float soundPressureLevel, ref UInt32 inputImpedance, [Out] float[] pResult);

        /// <summary>
        /// pType carries the DFD measurement type by ref. measureDfd supplies two FFT scratch
        /// arrays and a window array, each of sampleSize entries.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_dfd")]
        private static extern UInt16 measure_DFD(ref Amstruc pSettingInfo, [In] float[] pinData, [Out] float[]
            pTempfftBuffer1,
              [Out] float[] pTempfftBuffer2, [Out] float[] pWindowBuffer, ref float pENBW, ref UInt16 pType, ref float pResult);

        /// <summary>
        /// Takes the tone frequencies through Amimdstruc rather than as separate arguments. The
        /// ENBW and the IMD result come back by ref.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_imd")]
        private static extern UInt16 measure_IMD(ref Amstruc pSettingInfo,
                                                ref Amimdstruc pImdInfo,
                                                [In] float[] pinData,
                                                [Out] float[] pTempfftBuffer1,
                                                [Out] float[] pTempfftBuffer2,
                                                [Out] float[] pWindowBuffer,
                                                ref float pENBW,
                                                ref float pResult);

        /// <summary>
        /// pHarmonicsCount is by ref. MeasureSNR passes its own harmonicsCount parameter here
        /// directly, not a copy.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_snr_freq")]
        private static extern UInt16 measure_SNR_FREQ(ref Amstruc pSettingInfo, [In] float[] pinData, [Out] float[]
            pTempfftBuffer1,
              [Out] float[] pTempfftBuffer2, [Out] float[] pWindowBuffer, ref float pENBW, ref UInt16 pHarmonicsCount, ref float pResult);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_snr_time")]
        private static extern UInt16 measure_SNR_Time(ref Amstruc pSettingInfo,
                                                    [In] float[] pDataOnSignal,
                                                     [In] float[] pDataOffSignal,
                                                     [Out] float[] pTempBuffer,
                                                     ref Single pResult);

        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_noise")]
        private static extern UInt16 measure_Noise(ref Amstruc pSettingInfo,
                                                    [In] float[] pDataOffSignal,
                                                     [Out] float[] pTempBuffer,
                                                     ref Single pResult);

        /// <summary>
        /// The reference channel comes before the measured channel. measureXtalk passes the record
        /// buffers in that order.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_xtalk")]
        private static extern UInt16 measure_Xtalk(ref Amstruc pSettingInfo, [In] float[] pCHrefData, [In] float[] pCHData, [Out] float[]
            pTempfftBuffer1,
              [Out] float[] pTempfftBuffer2, [Out] float[] pWindowBuffer, ref float pENBW, ref float pResult);

        /// <summary>
        /// Same argument order as measure_Xtalk. The result that measurePhase reads back is the
        /// value written through pResult.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_phase")]
        private static extern UInt16 measure_Phase(ref Amstruc pSettingInfo, [In] float[] pCHrefData, [In] float[] pCHData, [Out] float[]
            pTempfftBuffer1,
              [Out] float[] pTempfftBuffer2, [Out] float[] pWindowBuffer, ref float pENBW, ref float pResult);

        /// <summary>
        /// pBarChartBuff receives one value per requested harmonic, and measureThd sizes it to
        /// HarmonicsCount. pBarChartCount comes back by ref alongside the ratio, the level and the
        /// ENBW.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_thd")]
        private static extern UInt16 measure_THD(ref Amstruc pSettingInfo, float customFreq, UInt16 harmonicCount, UInt16[] Harmonics,
              [In] float[] pinData, [Out] float[] pTempfftBuffer1, [Out] float[] pTempfftBuffer2, [Out] float[] pWindowBuffer, ref float pENBW, ref float pTHD_ratio_result, ref float pTHD_level_result, ref UInt16 pBarChartCount, [Out] float[] pBarChartBuff);
        /// <summary>
        /// An overload of the same C# name. The compiler picks it when the settings argument is an
        /// AmstrucDouble, and it routes to AudioMeasDouble.dll.
        /// </summary>
        [DllImport("AudioMeasDouble.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measure_thd")]
        private static extern UInt16 measure_THD(ref AmstrucDouble pSettingInfo, double customFreq, UInt16 harmonicCount, UInt16[] Harmonics,
              [In] double[] pinData, [Out] double[] pTempfftBuffer1, [Out] double[] pTempfftBuffer2, [Out] double[] pWindowBuffer, ref double pENBW, ref double pTHD_ratio_result, ref double pTHD_level_result, ref UInt16 pBarChartCount, [Out] double[] pBarChartBuff);

        /// <summary>
        /// Takes the four filter selections as the numeric values of their enums plus four
        /// user-defined coefficient arrays. The total filter delay comes back by ref;
        /// GetFilterDelay is the caller.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measurement_filter_set")]
        private static extern UInt16 measurement_Filter_Set(
            UInt16 pLowPassFilter,
            UInt16 pHighPassFilter,
            UInt16 pWeightFilter,
            UInt16 pDeEmphasisFilter,
            float[] pUserdefineLPF,
            float[] pUserdefineHPF,
            float[] pUserdefineWF,
            float[] pUserdefineDEF,
            ref UInt32 pFilterDelay);

        /// <summary>
        /// Filters pinData into pfilteredData, using pTempBuffer as scratch. ApplyFilter passes
        /// arrays as long as the delayed input for both buffers.
        /// </summary>
        [DllImport("AudioMeas.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "measurement_filter_apply")]
        private static extern UInt16 measurement_Filter_Apply(ref Amstruc pSettingInfo,
            float[] pinData,
            float[] pTempBuffer,
            UInt16 pLowPassFilter,
            UInt16 pHighPassFilter,
            UInt16 pWeightFilter,
            UInt16 pDeEmphasisFilter,
            float[] pUserdefineLPF,
            float[] pUserdefineHPF,
            float[] pUserdefineWF,
            float[] pUserdefineDEF,
            float[] pfilteredData);
        #endregion

        #region Public methods

        /// <summary>
        /// Gets the error message corresponding to the given error code.
        /// </summary>
        /// <param name="errorCode">Error code</param>
        /// <returns>Error message in string format</returns>
        public static string GetErrorMessage(UInt16 errorCode)
        {
            // UnhandledLicenseError has no fixed text in this class. Its message is taken from the
            // licensing API's License class instead of from an enum description.
            if (errorCode == (ushort)ErrorCode.UnhandledLicenseError)
            {
                return License.GetUnhandledErrorMessage();
            }
            else
            {
                // Any other code is cast to ErrorCode and described through GetEnumDescription.
                // That method returns the Description attribute when there is one and otherwise
                // the member name.
                return GetEnumDescription((ErrorCode)errorCode);
            }
        }

        /// <summary>
        /// MeasureFrequency
        /// </summary>
        public static UInt16 MeasureFrequency(float sampleRate, UInt32 sampleSize, UInt32 measCount, float[] inputData, out float[] measurements)
        {
            // Assigned before validation so that every early error return hands back an empty
            // array.
            measurements = new float[0];
            // Validation checks the rate, the size limits, the power-of-two size and that
            // inputData holds at least sampleSize * measCount samples. That length is what keeps
            // every Array.Copy below inside the array.
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            //create Amstruc
            Amstruc new_settingInfo = new Amstruc();

            new_settingInfo.SamplingRate = sampleRate;
            new_settingInfo.SampleSize = sampleSize;
            new_settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

            // Shared by all records. The loop reads it only after a call that returned status 0.
            float resultant = 0;

            //Temporary Buffer
            float[] tempBuffer = new float[sampleSize];

            // The record buffer and the scratch buffer are allocated once and reused for each
            // record, so the native call only ever sees sampleSize samples at a time.
            float[] loopRecord = new float[sampleSize];
            List<float> result = new List<float>();

            for (uint loop = 0; loop < measCount; loop++)
            {
                // Records are laid end to end. With sampleSize 1024, loop 2 gives offset 2048, so
                // samples 2048 to 3071 are copied.
                uint offset = loop * sampleSize;
                Array.Copy(inputData, offset, loopRecord, 0, sampleSize);
                // status is overwritten on each pass, so after the loop it reflects only the last
                // record.
                status = measure_freq(ref new_settingInfo, loopRecord, tempBuffer, ref resultant);
                // A failed record adds nothing. With measCount 3 and record 1 failing,
                // measurements holds two values, and the index no longer matches the record
                // number.
                if (status == 0)
                {
                    result.Add(resultant);
                }
            }

            measurements = result.ToArray();
            // A nonzero status here means only that the last record failed. Earlier records may
            // still have produced values in measurements.
            return status;
        }

        /// <summary>
        /// MeasureRMS
        /// </summary>
        public static UInt16 MeasureRMS<T>(T sampleRate, UInt32 sampleSize, UInt32 measCount,
             T[] inputData, out T[] measurements)
        {
            // An empty array is returned if validation fails.
            measurements = new T[0];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            // OutOfMemory is the status left in place when T is neither float nor double, because
            // then neither branch below runs.
            status = (ushort)ErrorCode.OutOfMemory;

            // The is test picks the branch by the runtime array type. Validation has already
            // refused a null array, so exactly one branch runs for float or double data.
            if (inputData is float[])
            {
                var data = inputData as float[];

                Amstruc new_settingInfo = new Amstruc();
                // sampleRate arrives as T and is converted to float for the native settings
                // struct.
                new_settingInfo.SamplingRate = Convert.ToSingle(sampleRate);
                new_settingInfo.SampleSize = sampleSize;
                new_settingInfo.range = 1;

                float hResult = 0;
                //Temporary Buffer
                float[] tempBuffer = new float[sampleSize];

                float[] loopRecord = new float[sampleSize];
                List<float> result = new List<float>();
                for (uint loop = 0; loop < measCount; loop++)
                {
                    uint offset = loop * sampleSize;
                    Array.Copy(data, offset, loopRecord, 0, sampleSize);
                    // Only successful records add to result; failures are skipped as in
                    // MeasureFrequency.
                    status = measure_rms(ref new_settingInfo, loopRecord, tempBuffer, ref hResult);
                    if (status == 0)
                    {
                        result.Add(hResult);
                    }
                }

                // Unlike MeasureFrequency, the output has measCount slots filled from the front
                // with successful values. With 3 records and record 1 failing, the result is [r0,
                // r2, 0].
                measurements = new T[measCount];
                var mea = result.ToArray();

                for (int loop = 0; loop < mea.Length; loop++)
                {
                    // Convert.ChangeType turns each float result back into T, which is float in
                    // this branch.
                    measurements[loop] = (T)Convert.ChangeType(mea[loop], typeof(T));
                }
            }

            // A separate if rather than else. For double data the float branch was skipped, so
            // this branch alone sets the status and fills measurements.
            if (inputData is double[])
            {
                var data = inputData as double[];
                AmstrucDouble new_settingInfo = new AmstrucDouble();
                new_settingInfo.SamplingRate = Convert.ToDouble(sampleRate);
                new_settingInfo.SampleSize = sampleSize;
                new_settingInfo.range = 1;

                double hResult = 0;
                //Temporary Buffer
                double[] tempBuffer = new double[sampleSize];
                double[] loopRecord = new double[sampleSize];
                List<double> result = new List<double>();
              
                for (uint loop = 0; loop < measCount; loop++)
                {
                    uint offset = loop * sampleSize;
                    Array.Copy(data, offset, loopRecord, 0, sampleSize);
                    // The double import from AudioMeasDouble.dll, with double scratch and record
                    // buffers.
                    status = measure_rms_double(ref new_settingInfo, loopRecord, tempBuffer, ref hResult);
                    if (status == 0)
                    {
                        result.Add(hResult);
                    }
                }

                // Sized and filled the same way as the float branch, so trailing slots stay 0 when
                // records fail.
                measurements = new T[measCount];
                var mea = result.ToArray();

                for (int loop = 0; loop < mea.Length; loop++)
                {
                    measurements[loop] = (T)Convert.ChangeType(mea[loop], typeof(T));
                }
            }

            // Returns the last record's status, or OutOfMemory if T matched neither branch.
            return status;
        }

        /// <summary>
        /// MeasureVpp
        /// </summary>
        public static UInt16 MeasureVpp<T>(T sampleRate, UInt32 sampleSize, UInt32 measCount,
             T[] inputData, out T[] measurements)
        {
            measurements = new T[0];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            // Same OutOfMemory default as MeasureRMS, for a T that is neither float nor double.
            status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var data = inputData as float[];

                Amstruc new_settingInfo = new Amstruc();
                new_settingInfo.SamplingRate = Convert.ToSingle(sampleRate);
                new_settingInfo.SampleSize = sampleSize;
                new_settingInfo.range = 1;

                float Vpp = 0;
                //Temporary Buffer
                float[] tempBuffer = new float[sampleSize];

                float[] loopRecord = new float[sampleSize];
                List<float> result = new List<float>();
                for (uint loop = 0; loop < measCount; loop++)
                {
                    uint offset = loop * sampleSize;
                    Array.Copy(data, offset, loopRecord, 0, sampleSize);
                    // The measured peak-to-peak value comes back in Vpp. It is added only when
                    // this record's status is 0.
                    status = measure_vpp(ref new_settingInfo, loopRecord, tempBuffer, ref Vpp);
                    if (status == 0)
                    {
                        result.Add(Vpp);
                    }
                }

                // measCount slots filled from the front, so a failed record shifts the later
                // values toward index 0 and leaves trailing zeros.
                measurements = new T[measCount];
                var mea = result.ToArray();

                for (int loop = 0; loop < mea.Length; loop++)
                {
                    measurements[loop] = (T)Convert.ChangeType(mea[loop], typeof(T));
                }
            }

            if (inputData is double[])
            {
                var data = inputData as double[];

                AmstrucDouble new_settingInfo = new AmstrucDouble();
                new_settingInfo.SamplingRate = Convert.ToSingle(sampleRate);
                new_settingInfo.SampleSize = sampleSize;
                new_settingInfo.range = 1;

                double Vpp = 0;
                //Temporary Buffer
                double[] tempBuffer = new double[sampleSize];

                double[] loopRecord = new double[sampleSize];
                List<double> result = new List<double>();
               
                for (uint loop = 0; loop < measCount; loop++)
                {
                    uint offset = loop * sampleSize;
                    Array.Copy(data, offset, loopRecord, 0, sampleSize);
                    // Double path; the record, the scratch buffer and the result are all doubles.
                    status = measure_vpp_double(ref new_settingInfo, loopRecord, tempBuffer, ref Vpp);
                    if (status == 0)
                    {
                        result.Add(Vpp);
                    }
                }

                measurements = new T[measCount];
                var mea = result.ToArray();

                for (int loop = 0; loop < mea.Length; loop++)
                {
                    measurements[loop] = (T)Convert.ChangeType(mea[loop], typeof(T));
                }
            }

            // As in MeasureRMS, this is the status of the last record processed.
            return status;
        }

        /// <summary>
        /// MeasureDC
        /// </summary>
        public static UInt16 MeasureDC(UInt32 sampleSize, UInt32 measCount,
            float[] inputData, out float[] measurements)
        {
            measurements = new float[0];
            // No sample rate is taken from the caller. The fixed 192000 passed here makes the rate
            // check pass, so only the sizes and the data length are validated.
            var status = VerifyInputParameters(192000F, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            //create Amstruc
            Amstruc new_settingInfo = new Amstruc();

            // The same fixed rate goes into the native settings struct for every call.
            new_settingInfo.SamplingRate = 192000F;
            new_settingInfo.SampleSize = sampleSize;
            new_settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

            float resultant = 0;
            List<float> result = new List<float>();
            float[] loopRecord = new float[sampleSize];
            for (uint loop = 0; loop < measCount; loop++)
            {
                uint offset = loop * sampleSize;
                Array.Copy(inputData, offset, loopRecord, 0, sampleSize);
                // No scratch buffer is needed for the DC measurement; see the measure_dc import.
                status = measure_dc(ref new_settingInfo, loopRecord, ref resultant);
                if (status == 0)
                {
                    result.Add(resultant);
                }
            }

            // Only successful records are returned, and status is that of the last record.
            measurements = result.ToArray();
            return status;
        }

        /// <summary>
        /// MeasureSNR
        /// </summary>
        public static UInt16 MeasureSNR(float sampleRate, UInt32 sampleSize, UInt32 measCount,
            float[] inputData, UInt16 harmonicsCount, MeasurementUnit unit, out float[] measurements)
        {
            measurements = new float[0];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            // Checked only after the general validation, so a bad sample size is reported before a
            // bad harmonics count. A count of exactly 20 is accepted.
            if (harmonicsCount > MAX_HARMONICS_SUPPORTED) { return (ushort)ErrorCode.HarmonicCountExceedMax; }

            //create Amstruc
            Amstruc new_settingInfo = new Amstruc();
            new_settingInfo.SamplingRate = sampleRate;
            new_settingInfo.SampleSize = sampleSize;
            new_settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

            float measENBW = 0;
            float hratio = 0;
            // Three scratch arrays of sampleSize entries each, shared by all records and handed to
            // the native SNR routine.
            float[] tempfftBuffer1 = new float[sampleSize];
            float[] tempfftBuffer2 = new float[sampleSize];
            float[] windowBuffer = new float[sampleSize];
            float[] loopRecord = new float[sampleSize];
            List<float> result = new List<float>();
            for (uint loop = 0; loop < measCount; loop++)
            {
                uint offset = loop * sampleSize;
                Array.Copy(inputData, offset, loopRecord, 0, sampleSize);
                // harmonicsCount is passed by ref, so any value the native call writes back is the
                // count used for the following records.
                status = measure_SNR_FREQ(ref new_settingInfo, loopRecord, tempfftBuffer1, tempfftBuffer2, windowBuffer, ref measENBW, ref harmonicsCount, ref hratio);
                if (status == 0)
                {
                    // The native ratio is converted once per record. dB uses ConvertToPowerdB
                    // directly.
                    if (unit == MeasurementUnit.dB)
                    {
                        hratio = (float)UnitConverter.ConvertToPowerdB(hratio);
                    }
                    else
                    {
                        // The non-dB unit is built from the dB value: ConvertToPowerdB, then
                        // ToVrms, then ToPercent.
                        hratio = (float)UnitConverter.ToPercent((float)UnitConverter.ToVrms((float)UnitConverter.ConvertToPowerdB(hratio)));
                    }
                    result.Add(hratio);
                }
            }

            // Values exist only for successful records; the status is the last record's.
            measurements = result.ToArray();
            return status;
        }

        /// <summary>
        /// MeasureThdnLevel
        /// </summary>
        public static UInt16 MeasureThdnLevel(float sampleRate, UInt32 sampleSize, UInt32 measCount,
            float[] inputData, out float[] measurements)
        {
            measurements = new float[0];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            float ThdnRatio;
            float ThdnLevel;
            float Sinad;

            List<float> result = new List<float>();
            float[] loopRecord = new float[sampleSize];
            for (uint loop = 0; loop < measCount; loop++)
            {
                uint offset = loop * sampleSize;
                Array.Copy(inputData, offset, loopRecord, 0, sampleSize);
                // A custom frequency of 0 is passed, and T is inferred as float for measureThdn.
                status = measureThdn(sampleRate, sampleSize, loopRecord, 0, out ThdnRatio, out ThdnLevel, out Sinad);
                if (status == 0)
                {
                    // Only the THD+N level is kept; the ratio and SINAD from the same call are
                    // discarded.
                    result.Add(ThdnLevel);
                }
            }

            measurements = result.ToArray();

            // Returns the last record's status, even when earlier records produced values.
            return status;
        }

        /// <summary>
        /// MeasureThdnRatio
        /// </summary>
        public static UInt16 MeasureThdnRatio(float sampleRate, UInt32 sampleSize, UInt32 measCount,
         float[] inputData, MeasurementUnit unit, out float[] measurements)
        {
            measurements = new float[0];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            float ThdnRatio;
            float ThdnLevel;
            float Sinad;

            float[] loopRecord = new float[sampleSize];
            List<float> result = new List<float>();
            for (uint loop = 0; loop < measCount; loop++)
            {
                uint offset = loop * sampleSize;
                Array.Copy(inputData, offset, loopRecord, 0, sampleSize);
                // Same call as MeasureThdnLevel, with custom frequency 0.
                status = measureThdn(sampleRate, sampleSize, loopRecord, 0, out ThdnRatio, out ThdnLevel, out Sinad);
                if (status == 0)
                {
                    // The dB path uses ConvertTodB. Otherwise the ratio is scaled by 100, so a
                    // ratio of 0.01 becomes 1.
                    ThdnRatio = (unit == MeasurementUnit.dB) ? (float)UnitConverter.ConvertTodB(ThdnRatio) : (ThdnRatio * 100);
                    result.Add(ThdnRatio);
                }
            }

            // Only successful records appear, so the array can be shorter than measCount.
            measurements = result.ToArray();
            return status;
        }

        /// <summary>
        /// MeasureThdn
        /// </summary>
        public static UInt16 MeasureThdn<T>(T sampleRate, UInt32 sampleSize, UInt32 measCount, T customFrequency,
                T[] inputData, MeasurementUnit thdnRatioUnit, LevelMeasurementUnit thdnLevelUnit, out T[] thdnRatio, out T[] thdnLevel)
        {
            thdnRatio = new T[0];
            thdnLevel = new T[0];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            // Allocated after validation with one slot per record. A failed record leaves 0 at its
            // own index, unlike the list-based methods that close the gap.
            thdnRatio = new T[measCount];
            thdnLevel = new T[measCount];

            // OutOfMemory remains the result when T is neither float nor double; both output
            // arrays then stay all zeros.
            status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var data = inputData as float[];

                float ThdnRatio;
                float ThdnLevel;
                float Sinad;
                float[] loopRecord = new float[sampleSize];
                for (uint loop = 0; loop < measCount; loop++)
                {
                    uint offset = loop * sampleSize;
                    Array.Copy(data, offset, loopRecord, 0, sampleSize);
                    // The rate and the custom frequency are converted from T to float before the
                    // helper call.
                    status = measureThdn(Convert.ToSingle(sampleRate), sampleSize, loopRecord, Convert.ToSingle(customFrequency), out ThdnRatio, out ThdnLevel, out Sinad);
                    if (status == 0)
                    {
                        // The percent path uses UnitConverter.ToPercent here, not the plain *100
                        // used by MeasureThdnRatio.
                        float power = (thdnRatioUnit == MeasurementUnit.dB) ? (float)UnitConverter.ConvertTodB(ThdnRatio) : (float)UnitConverter.ToPercent(ThdnRatio);
                        thdnRatio[loop] = (T)Convert.ChangeType(power, typeof(T));

                        // dBV and dBu convert the level through UnitConverter. V and any other
                        // value return the level unchanged.
                        switch (thdnLevelUnit)
                        {
                            case LevelMeasurementUnit.dBV: thdnLevel[loop] = (T)Convert.ChangeType((float)UnitConverter.Todbv(ThdnLevel), typeof(T)); break;
                            case LevelMeasurementUnit.dBu: thdnLevel[loop] = (T)Convert.ChangeType((float)UnitConverter.TodBu(ThdnLevel), typeof(T)); break;
                            case LevelMeasurementUnit.V: thdnLevel[loop] = (T)Convert.ChangeType(ThdnLevel, typeof(T)); break;
                            default: thdnLevel[loop] = (T)Convert.ChangeType(ThdnLevel, typeof(T)); break;
                        }
                    }
                }
            }

            // Double branch; it mirrors the float branch but keeps double precision through the
            // helper.
            if (inputData is double[])
            {
                var data = inputData as double[];
                double ThdnRatio;
                double ThdnLevel;
                double Sinad;
                double[] loopRecord = new double[sampleSize];

                for (uint loop = 0; loop < measCount; loop++)
                {
                    uint offset = loop * sampleSize;
                    Array.Copy(data, offset, loopRecord, 0, sampleSize);
                    // customFrequency is converted to double here before measureThdn is called.
                    status = measureThdn(Convert.ToDouble(sampleRate), sampleSize, loopRecord, Convert.ToDouble(customFrequency), out ThdnRatio, out ThdnLevel, out Sinad);
                    if (status == 0)
                    {
                        double power = (thdnRatioUnit == MeasurementUnit.dB) ? UnitConverter.ConvertTodB(ThdnRatio) : UnitConverter.ToPercent(ThdnRatio);
                        thdnRatio[loop] = (T)Convert.ChangeType(power, typeof(T));

                        switch (thdnLevelUnit)
                        {
                            case LevelMeasurementUnit.dBV: thdnLevel[loop] = (T)Convert.ChangeType(UnitConverter.Todbv(ThdnLevel), typeof(T)); break;
                            case LevelMeasurementUnit.dBu: thdnLevel[loop] = (T)Convert.ChangeType(UnitConverter.TodBu(ThdnLevel), typeof(T)); break;
                            case LevelMeasurementUnit.V: thdnLevel[loop] = (T)Convert.ChangeType(ThdnLevel, typeof(T)); break;
                            default: thdnLevel[loop] = (T)Convert.ChangeType(ThdnLevel, typeof(T)); break;
                        }
                    }
                }
            }

            // Reports the last record's status; earlier failures are visible only as zero slots.
            return status;
        }

        /// <summary>
        /// MeasureSinad
        /// </summary>
        public static UInt16 MeasureSinad<T>(T sampleRate, UInt32 sampleSize, UInt32 measCount,
            T[] inputData, MeasurementUnit unit, out T[] measurements)
        {
            // Sized to measCount before validation. An early error return therefore gives a
            // zero-filled array of measCount entries, not an empty one.
            measurements = new T[measCount];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            // OutOfMemory is kept when T matches neither branch.
            status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var data = inputData as float[];

                float ThdnRatio;
                float ThdnLevel;
                float Sinad;
                float[] loopRecord = new float[sampleSize];

                List<float> result = new List<float>();
                for (uint loop = 0; loop < measCount; loop++)
                {
                    uint offset = loop * sampleSize;
                    Array.Copy(data, offset, loopRecord, 0, sampleSize);
                    // A custom frequency of 0 is passed, as in MeasureThdnRatio.
                    status = measureThdn(Convert.ToSingle(sampleRate), sampleSize, loopRecord, 0, out ThdnRatio, out ThdnLevel, out Sinad);
                    if (status == 0)
                    {
                        // Same unit rule as MeasureThdnRatio: dB through ConvertTodB, otherwise
                        // scaled by 100.
                        Sinad = (unit == MeasurementUnit.dB) ? (float)UnitConverter.ConvertTodB(Sinad) : (Sinad * 100);
                        result.Add(Sinad);
                    }
                }

                // Successful values are copied from the front, so a failed record shifts later
                // values and leaves trailing zeros.
                var mea = result.ToArray();

                for (int loop = 0; loop < mea.Length; loop++)
                {
                    measurements[loop] = (T)Convert.ChangeType(mea[loop], typeof(T));
                }
            }

            if (inputData is double[])
            {
                var data = inputData as double[];
                double ThdnRatio;
                double ThdnLevel;
                double Sinad;
                double[] loopRecord = new double[sampleSize];

                List<double> result = new List<double>();
                for (uint loop = 0; loop < measCount; loop++)
                {
                    uint offset = loop * sampleSize;
                    Array.Copy(data, offset, loopRecord, 0, sampleSize);
                    // Double path, again with custom frequency 0.
                    status = measureThdn(Convert.ToDouble(sampleRate), sampleSize, loopRecord, 0, out ThdnRatio, out ThdnLevel, out Sinad);
                    if (status == 0)
                    {
                        Sinad = (unit == MeasurementUnit.dB) ? (float)UnitConverter.ConvertTodB(Sinad) : (Sinad * 100);
                        result.Add(Sinad);
                    }
                }

                var mea = result.ToArray();

                for (int loop = 0; loop < mea.Length; loop++)
                {
                    measurements[loop] = (T)Convert.ChangeType(mea[loop], typeof(T));
                }
            }

            // The status comes from the last record only.
            return status;
        }

        /// <summary>
        /// MeasureSinad2
        /// </summary>
        public static UInt16 MeasureSinad2(float sampleRate, UInt32 sampleSize, UInt32 measCount, float customFrequency,
            float[] inputData, MeasurementUnit unit, out float[] measurements)
        {
            // A float-only variant of MeasureSinad that also forwards a custom frequency.
            measurements = new float[0];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            float ThdnRatio;
            float ThdnLevel;
            float Sinad;
            float[] loopRecord = new float[sampleSize];

            // One slot per record. A failed record keeps 0 at its index, so positions match record
            // numbers.
            measurements = new float[measCount];

            for (uint loop = 0; loop < measCount; loop++)
            {
                uint offset = loop * sampleSize;
                Array.Copy(inputData, offset, loopRecord, 0, sampleSize);
                // customFrequency is passed through, where MeasureSinad passes 0.
                status = measureThdn(sampleRate, sampleSize, loopRecord, customFrequency, out ThdnRatio, out ThdnLevel, out Sinad);
                if (status == 0)
                {
                    // dB through ConvertTodB, otherwise the SINAD value times 100.
                    Sinad = (unit == MeasurementUnit.dB) ? (float)UnitConverter.ConvertTodB(Sinad) : (Sinad * 100);
                    measurements[loop] = Sinad;
                }
            }

            // The last record's status is returned.
            return status;
        }

        /// <summary>
        /// MeasureThd
        /// </summary>
        public static UInt16 MeasureThd<T>(T sampleRate, UInt32 sampleSize, UInt32 measCount, T customFrequency,
            UInt16[] harmonicComponents, T[] inputData, MeasurementUnit thdRatioUnit, LevelMeasurementUnit thdLevelUnit, out T[] thdRatio, out T[] thdLevel)
        {
            thdRatio = new T[0];
            thdLevel = new T[0];
            // Sample rate, sizes and data length are validated before the harmonic list.
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            // A null list fails here with InvalidHarmonicInput, before the null test
            // below.
            status = VerifyHarmonicComponents(harmonicComponents);
            if (status != 0) { return status; }

            if (harmonicComponents != null)
            {
                // OutOfMemory is left when T is neither float nor double, and the outputs then
                // stay empty.
                status = (ushort)ErrorCode.OutOfMemory;

                if (inputData is float[])
                {
                    var data = inputData as float[];

                    float ENBW = 0;
                    float thd_ratio = 0;
                    float thd_level = 0;
                    // BarChartCount and BarChartBuff are filled on each call but not used by this
                    // method.
                    UInt16 BarChartCount = 1;
                    float[] BarChartBuff;
                    float[] loopRecord = new float[sampleSize];

                    // Allocated only inside a matching branch, one slot per record. A failed
                    // record leaves 0 at its index.
                    thdRatio = new T[measCount];
                    thdLevel = new T[measCount];

                    for (uint loop = 0; loop < measCount; loop++)
                    {
                        uint offset = loop * sampleSize;
                        Array.Copy(data, offset, loopRecord, 0, sampleSize);
                        // The number of orders is the list length cast to ushort, which is at most
                        // 19 after VerifyHarmonicComponents.
                        status = measureThd(Convert.ToSingle(sampleRate), sampleSize, (ushort)harmonicComponents.Length, harmonicComponents,
                        loopRecord, Convert.ToSingle(customFrequency), out ENBW, out thd_ratio, out thd_level, out BarChartCount, out BarChartBuff);

                        if (status == 0)
                        {
                            // Percent uses UnitConverter.ToPercent, and dB uses ConvertTodB.
                            float power = (thdRatioUnit == MeasurementUnit.dB) ? (float)UnitConverter.ConvertTodB(thd_ratio) : (float)UnitConverter.ToPercent(thd_ratio);
                            thdRatio[loop] = (T)Convert.ChangeType(power, typeof(T));

                            // dBV and dBu convert the THD level. V and the default return it
                            // unchanged.
                            switch (thdLevelUnit)
                            {
                                case LevelMeasurementUnit.dBV: thdLevel[loop] = (T)Convert.ChangeType((float)UnitConverter.Todbv(thd_level), typeof(T)); break;
                                case LevelMeasurementUnit.dBu: thdLevel[loop] = (T)Convert.ChangeType((float)UnitConverter.TodBu(thd_level), typeof(T)); break;
                                case LevelMeasurementUnit.V: thdLevel[loop] = (T)Convert.ChangeType(thd_level, typeof(T)); break;
                                default: thdLevel[loop] = (T)Convert.ChangeType(thd_level, typeof(T)); break;
                            }
                        }
                    }
                }

                // Double branch with the same slot layout and unit handling as the float branch.
                if (inputData is double[])
                {
                    var data = inputData as double[];

                    double ENBW = 0;
                    double thd_ratio = 0;
                    double thd_level = 0;
                    UInt16 BarChartCount = 1;
                    double[] BarChartBuff;
                    double[] loopRecord = new double[sampleSize];

                    thdRatio = new T[measCount];
                    thdLevel = new T[measCount];

                    for (uint loop = 0; loop < measCount; loop++)
                    {
                        uint offset = loop * sampleSize;
                        Array.Copy(data, offset, loopRecord, 0, sampleSize);
                        // The rate and the custom frequency are converted to double for
                        // measureThd.
                        status = measureThd(Convert.ToDouble(sampleRate), sampleSize, (ushort)harmonicComponents.Length, harmonicComponents,
                            loopRecord, Convert.ToDouble(customFrequency), out ENBW, out thd_ratio, out thd_level, out BarChartCount, out BarChartBuff);

                        if (status == 0)
                        {
                            double power = (thdRatioUnit == MeasurementUnit.dB) ? UnitConverter.ConvertTodB(thd_ratio) : UnitConverter.ToPercent(thd_ratio);
                            thdRatio[loop] = (T)Convert.ChangeType(power, typeof(T));

                            switch (thdLevelUnit)
                            {
                                case LevelMeasurementUnit.dBV: thdLevel[loop] = (T)Convert.ChangeType(UnitConverter.Todbv(thd_level), typeof(T)); break;
                                case LevelMeasurementUnit.dBu: thdLevel[loop] = (T)Convert.ChangeType(UnitConverter.TodBu(thd_level), typeof(T)); break;
                                case LevelMeasurementUnit.V: thdLevel[loop] = (T)Convert.ChangeType(thd_level, typeof(T)); break;
                                default: thdLevel[loop] = (T)Convert.ChangeType(thd_level, typeof(T)); break;
                            }
                        }
                    }
                }

                // Returns the last record's status.
                return status;
            }
            else
            {
                thdRatio = new T[0];
                thdLevel = new T[0];
                return (ushort)ErrorCode.HarmonicComponentsArrayIsNull;
            }
        }

        /// <summary>
        /// MeasureThdRatio
        /// </summary>
        public static UInt16 MeasureThdRatio(float sampleRate, UInt32 sampleSize, UInt32 measCount,
            UInt16[] harmonicComponents, float[] inputData, MeasurementUnit unit, out float[] measurements)
        {
            measurements = new float[0];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            // A null list or an out-of-range order returns here before any record is processed.
            status = VerifyHarmonicComponents(harmonicComponents);
            if (status != 0) { return status; }

            if (harmonicComponents != null)
            {
                float ENBW = 0;
                float thd_ratio = 0;
                float thd_level = 0;
                UInt16 BarChartCount = 1;
                float[] BarChartBuff;

                // Overwritten by the first loop pass, since measCount is at least 1 after
                // validation.
                status = (ushort)ErrorCode.NoError;

                float[] loopRecord = new float[sampleSize];
                List<float> result = new List<float>();
                for (uint loop = 0; loop < measCount; loop++)
                {
                    uint offset = loop * sampleSize;
                    Array.Copy(inputData, offset, loopRecord, 0, sampleSize);
                    // A custom frequency of 0 is passed for every record.
                    status = measureThd(sampleRate, sampleSize, (ushort)harmonicComponents.Length, harmonicComponents,
                loopRecord, 0, out ENBW, out thd_ratio, out thd_level, out BarChartCount, out BarChartBuff);

                    if (status == 0)
                    {
                        // dB through ConvertTodB, otherwise the ratio times 100; 0.005 becomes
                        // 0.5.
                        thd_ratio = (unit == MeasurementUnit.dB) ? (float)UnitConverter.ConvertTodB(thd_ratio) : (thd_ratio * 100);
                        result.Add(thd_ratio);
                    }
                }

                // Only successful records are kept, and status is the last one's.
                measurements = result.ToArray();
                return status;
            }

            measurements = new float[0];
            return (ushort)ErrorCode.HarmonicComponentsArrayIsNull;
        }

        /// <summary>
        /// MeasureThdLevel
        /// </summary>
        public static UInt16 MeasureThdLevel(float sampleRate, UInt32 sampleSize, UInt32 measCount,
            UInt16[] harmonicComponents, float[] inputData, out float[] measurements)
        {
            measurements = new float[0];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            // Same harmonic-list validation as MeasureThdRatio.
            status = VerifyHarmonicComponents(harmonicComponents);
            if (status != 0) { return status; }

            if (harmonicComponents != null)
            {
                float ENBW = 0;
                float thd_ratio = 0;
                float thd_level = 0;
                UInt16 BarChartCount = 1;
                float[] BarChartBuff;

                // Replaced by the first call's status inside the loop.
                status = (ushort)ErrorCode.NoError;

                float[] loopRecord = new float[sampleSize];
                List<float> result = new List<float>();

                for (uint loop = 0; loop < measCount; loop++)
                {
                    uint offset = loop * sampleSize;
                    Array.Copy(inputData, offset, loopRecord, 0, sampleSize);
                    // Identical call to MeasureThdRatio. Here the level is kept instead of the
                    // ratio.
                    status = measureThd(sampleRate, sampleSize, (ushort)harmonicComponents.Length, harmonicComponents,
                        loopRecord, 0, out ENBW, out thd_ratio, out thd_level, out BarChartCount, out BarChartBuff);

                    if (status == 0)
                    {
                        // The THD level is returned raw, with no unit conversion.
                        result.Add(thd_level);
                    }
                }

                // The array holds one entry per successful record.
                measurements = result.ToArray();
                return status;
            }

            measurements = new float[0];
            return (ushort)ErrorCode.HarmonicComponentsArrayIsNull;
        }

        /// <summary>
        /// GetHarmonicValues
        /// </summary>
        public static UInt16 GetHarmonicValues(float sampleRate, UInt32 sampleSize,
             UInt16[] harmonicComponents, float[] inputData, out float[] harmonicValues)
        {
            //to get the dimentions of harmonicValues we use the lenght of 
            //the harmonicComponetes if it is not null

            UInt16 harmonicCount = 1; //dimentions of harmonicValues. At least 1 value should be available
            // harmonicCount is the number of requested orders. It sizes harmonicValues so that early error
            // returns still give one zero per order, or a single zero when the list is null.
            if (harmonicComponents != null)
                harmonicCount = (UInt16)harmonicComponents.Length;
            UInt16 status;

            // Allocated before validation, so error returns give harmonicCount zeros.
            harmonicValues = new float[harmonicCount]; //dimentions of harmonicValues

            //perform input verification
            status = VerifyInputParameters(sampleRate, sampleSize, 1, inputData);
            // measCount is fixed at 1, so only one record of sampleSize samples is required.
            if (status != 0) { return status; }

            // Rejects a null list, an order of 1, orders above 20 and lists longer than 19.
            status = VerifyHarmonicComponents(harmonicComponents);
            if (status != 0) { return status; }

            if (harmonicComponents != null)
            {
                float ENBW = 0;
                float thd_ratio = 0;
                float thd_level = 0;
                UInt16 BarChartCount = 1;

                // The whole inputData array is passed, not a copied record. harmonicValues is
                // replaced by the bar chart buffer of harmonicCount values, and the ENBW, ratio
                // and level are discarded.
                return measureThd(sampleRate, sampleSize, harmonicCount, harmonicComponents,
                    inputData, 0, out ENBW, out thd_ratio, out thd_level, out BarChartCount, out harmonicValues);
            }

            harmonicValues = new float[0];
            return (ushort)ErrorCode.HarmonicComponentsArrayIsNull;
        }

        /// <summary>
        /// MeasurePhase
        /// </summary>
        public static UInt16 MeasurePhase(float sampleRate, UInt32 sampleSize, UInt32 measCount,
           float[] refChannelData, float[] measChannelData, out float[] measurements)
        {
            measurements = new float[0];
            // The general checks run only on measChannelData; the reference channel is checked
            // just below.
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, measChannelData);
            if (status != 0) { return status; }

            //additional input validation
            if (refChannelData == null)
            {
                // A null reference channel returns its own code instead of InputDataArrayIsNull.
                return (ushort)ErrorCode.RefChannelDataArrayIsNull;
            }
            else if (refChannelData.Length < (sampleSize * measCount))
            {
                // The reference channel needs the same sampleSize * measCount length as the
                // measured channel; with 1024 and 2, that is 2048 samples.
                return (ushort)ErrorCode.InsufficientReferenceDataLength;
            }

            float[] loopRefChRecord = new float[sampleSize];
            float[] loopMeasChRecord = new float[sampleSize];
            List<float> result = new List<float>();

            // Set explicitly, then overwritten by the first record's call.
            status = (ushort)ErrorCode.NoError;

            for (uint loop = 0; loop < measCount; loop++)
            {
                uint offset = loop * sampleSize;

                // Both channels are copied from the same offset, so each native call sees
                // time-aligned records.
                Array.Copy(refChannelData, offset, loopRefChRecord, 0, sampleSize);
                Array.Copy(measChannelData, offset, loopMeasChRecord, 0, sampleSize);

                float measurement;
                // measurePhase returns the native value unchanged, with no unit conversion.
                status = measurePhase(sampleRate, sampleSize, loopRefChRecord, loopMeasChRecord, out measurement);
                if (status == 0)
                {
                    result.Add(measurement);
                }
            }

            measurements = result.ToArray();

            // Successful records only; the status is the last record's.
            return status;
        }

        /// <summary>
        /// MeasureXTalk
        /// </summary>
        public static UInt16 MeasureXTalk(float sampleRate, UInt32 sampleSize, UInt32 measCount,
           float[] refChannelData, float[] measChannelData, MeasurementUnit unit, out float[] measurements)
        {
            measurements = new float[0];
            // As in MeasurePhase, the general checks cover only the measured channel.
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, measChannelData);
            if (status != 0) { return status; }

            //additional input validation
            if (refChannelData == null)
            {
                return (ushort)ErrorCode.RefChannelDataArrayIsNull;
            }
            else if (refChannelData.Length < (sampleSize * measCount))
            {
                // The reference channel must cover every record, as in MeasurePhase.
                return (ushort)ErrorCode.InsufficientReferenceDataLength;
            }

            float[] loopRefChRecord = new float[sampleSize];
            float[] loopMeasChRecord = new float[sampleSize];
            List<float> result = new List<float>();

            status = (ushort)ErrorCode.NoError;

            for (uint loop = 0; loop < measCount; loop++)
            {
                uint offset = loop * sampleSize;

                Array.Copy(refChannelData, offset, loopRefChRecord, 0, sampleSize);
                // Both records use the same offset, so the channels stay aligned record by record.
                Array.Copy(measChannelData, offset, loopMeasChRecord, 0, sampleSize);

                float measurement;
                // unit is passed down, because measureXtalk applies the dB or percent conversion
                // itself.
                status = measureXtalk(sampleRate, sampleSize, loopRefChRecord, loopMeasChRecord, unit, out measurement);
                if (status == 0)
                {
                    result.Add(measurement);
                }
            }

            measurements = result.ToArray();
            // Values are present only for successful records.
            return status;
        }

        /// <summary>
        /// MeasureDFD
        /// </summary>
        public static UInt16 MeasureDFD(float sampleRate, UInt32 sampleSize, UInt32 measCount, DFDType DFDMeasType,
          float[] inputData, MeasurementUnit unit, out float[] measurements)
        {
            measurements = new float[0];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            List<float> result = new List<float>();
            float[] loopRecord = new float[sampleSize];

            for (uint loop = 0; loop < measCount; loop++)
            {
                uint offset = loop * sampleSize;

                Array.Copy(inputData, offset, loopRecord, 0, sampleSize);
                float measurement;
                // The DFDType enum is passed as its numeric value.
                status = measureDfd(sampleRate, sampleSize, loopRecord, (ushort)DFDMeasType, out measurement);
                if (status == 0)
                {
                    // dB through ConvertTodB, otherwise times 100.
                    measurement = (unit == MeasurementUnit.dB) ? (float)UnitConverter.ConvertTodB(measurement) : (measurement * 100);
                    result.Add(measurement);
                }
            }

            measurements = result.ToArray();
            // The last record's status is returned.
            return status;
        }

        /// <summary>
        /// MeasureIMD
        /// </summary>
        public static UInt16 MeasureIMD(float sampleRate, UInt32 sampleSize, UInt32 measCount, float higherFrequency, float lowerFrequency,
          float[] inputData, MeasurementUnit unit, out float[] measurements)
        {
            measurements = new float[0];
            var status = VerifyInputParameters(sampleRate, sampleSize, measCount, inputData);
            if (status != 0) { return status; }

            // Additional Input Verification

            // Higher frequency Min 2000 Hz ,Max 60000 Hz
            if (higherFrequency > MaxHigherFreq) { return (ushort)ErrorCode.HigherFrequencyExceedMax; }

            // The checks run in a fixed order: higher above the maximum, higher below the minimum,
            // then the same for the lower tone. A higher tone of 1500 Hz returns
            // HigherFrequencyBelowMin before the lower tone is checked.
            if (higherFrequency < MinHigherFreq) { return (ushort)ErrorCode.HigherFrequencyBelowMin; }

            // Lower frequency Min 40 Hz ,Max 500 Hz
            if (lowerFrequency > MaxLowerFreq) { return (ushort)ErrorCode.LowerFrequencyExceedMax; }

            // Both tones must be in range before any record is processed.
            if (lowerFrequency < MinLowerFreq) { return (ushort)ErrorCode.LowerFrequencyBelowMin; }

            List<float> result = new List<float>();
            float[] loopRecord = new float[sampleSize];
            for (uint loop = 0; loop < measCount; loop++)
            {
                uint offset = loop * sampleSize;

                Array.Copy(inputData, offset, loopRecord, 0, sampleSize);
                float measurement;
                // Each record is measured with the same pair of tones.
                status = measureImd(sampleRate, sampleSize, higherFrequency, lowerFrequency, loopRecord, out measurement);
                if (status == 0)
                {
                    // dB through ConvertTodB, otherwise times 100.
                    measurement = (unit == MeasurementUnit.dB) ? (float)UnitConverter.ConvertTodB(measurement) : (measurement * 100);
                    result.Add(measurement);
                }
            }

            measurements = result.ToArray();

            // Returns the status of the last record.
            return status;
        }

        /// <summary>
        /// GetFilterDelay
        /// </summary>
        public static UInt16 GetFilterDelay(
            SamplingRate sampleRate,
            LPF lowPassFilter,
            HPF highPassFilter,
            Weighting weightFilter,
            DeEmphasis deEmphasisFilter,
            out UInt32 filterDelay)
        {
            // The delay is 0 unless the native call below sets it.
            filterDelay = 0;

            // When all four filters are None, no native call is made and the delay is reported as
            // 0 with NoError.
            if (lowPassFilter == LPF.None &&
                highPassFilter == HPF.None &&
                weightFilter == Weighting.None &&
                deEmphasisFilter == DeEmphasis.None)
                return (ushort)ErrorCode.NoError;

            UInt32 delay = 0;

            // Single-element user-defined coefficient arrays are passed for all four filter slots.
            float[] userdefineLPF = new float[1];
            float[] userdefineHPF = new float[1];
            float[] userdefineWF = new float[1];
            float[] userdefineDEF = new float[1];

            // The enum values are passed as ushort, and the native routine reports the combined
            // delay through the ref argument.
            UInt16 status = measurement_Filter_Set(
                (ushort)lowPassFilter,
                (ushort)highPassFilter,
                (ushort)weightFilter,
                (ushort)deEmphasisFilter,
                userdefineLPF,
                userdefineHPF,
                userdefineWF,
                userdefineDEF,
                 ref delay);

            // Copied out even when status is nonzero.
            filterDelay = delay;
            return status;
        }

        /// <summary>
        /// ApplyFilter
        /// </summary>
        public static UInt16 ApplyFilter(
            SamplingRate sampleRate,
            UInt32 totalSamplesWithoutFilterDelay,
             float[] dataWithFilterDelay,
            LPF lowPassFilter,
            HPF highPassFilter,
            Weighting weightFilter,
            DeEmphasis deEmphasisFilter,
            out float[] filteredData)
        {
            // The output length is the requested sample count, without the delay samples.
            filteredData = new float[totalSamplesWithoutFilterDelay];

            // A null input skips everything and returns InputDataArrayIsNull with a zeroed output
            // array.
            if (dataWithFilterDelay != null)
            {
                // With no filters selected, the first totalSamplesWithoutFilterDelay samples are
                // copied unchanged. Array.Copy throws ArgumentException if the input is shorter
                // than that count.
                if (lowPassFilter == LPF.None &&
                    highPassFilter == HPF.None &&
                    weightFilter == Weighting.None &&
                    deEmphasisFilter == DeEmphasis.None)
                {
                    Array.Copy(dataWithFilterDelay, filteredData, totalSamplesWithoutFilterDelay);
                    return (ushort)ErrorCode.NoError;
                }

                // The SamplingRate selection is turned into a float through EnumValue.GetValue for
                // the native settings.
                float sampleRateVal = (float)EnumValue.GetValue(sampleRate, false);
                UInt32 sampleSize = totalSamplesWithoutFilterDelay;

                // Filtering needs at least one sample beyond the output count. With 1000 requested
                // samples, an input of 1000 returns DataNotIncludeFilterDelay and an input of 1200
                // proceeds.
                if (dataWithFilterDelay.Length <= totalSamplesWithoutFilterDelay)
                {
                    return (ushort)ErrorCode.DataNotIncludeFilterDelay;
                }

                // The settings carry the output sample count, not the length of the delayed input
                // array.
                Amstruc settingInfo = new Amstruc();
                settingInfo.SamplingRate = sampleRateVal;
                settingInfo.SampleSize = sampleSize;
                settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

                // The result buffer and the scratch buffer span the full delayed input, although
                // only the first part is returned.
                float[] retBuffer = new float[dataWithFilterDelay.Length];
                float[] userdefineLPF = new float[1];
                float[] userdefineHPF = new float[1];
                float[] userdefineWF = new float[1];
                float[] userdefineDEF = new float[1];
                float[] slBuffer = new float[dataWithFilterDelay.Length];

                // Filter selections are passed as ushort enum values with placeholder user-defined
                // arrays, as in GetFilterDelay.
                UInt16 status = measurement_Filter_Apply(ref settingInfo,
                        dataWithFilterDelay,
                        slBuffer,
                        (ushort)lowPassFilter,
                        (ushort)highPassFilter,
                        (ushort)weightFilter,
                        (ushort)deEmphasisFilter,
                        userdefineLPF,
                        userdefineHPF,
                        userdefineWF,
                        userdefineDEF,
                        retBuffer);

                // Only the first totalSamplesWithoutFilterDelay filtered samples are returned, and
                // the rest of retBuffer is dropped.
                filteredData = new float[totalSamplesWithoutFilterDelay];
                Array.Copy(retBuffer, filteredData, totalSamplesWithoutFilterDelay);
                return status;
            }

            // Reached only when dataWithFilterDelay is null.
            return (ushort)ErrorCode.InputDataArrayIsNull;
        }

        /// <summary>
        /// RemoveDcOffset
        /// </summary>
        public static UInt16 RemoveDcOffset(float[] inputData, out float[] outputData)
        {
            if (inputData != null)
            {
                // The output is a new array; the input array is not modified.
                outputData = new float[inputData.Length];
                float offset = 0;
                float total = 0;
                // Sums every sample, then subtracts the mean from each one.
                for (int i = 0; i < inputData.Length; i++)
                {
                    total += inputData[i];
                }

                // Example: [1, 2, 6] sums to 9, giving an offset of 3 and an output of [-2, -1,
                // 3]. An empty array gives an empty output, since the loop below does not run.
                offset = total / inputData.Length;
                for (int i = 0; i < inputData.Length; i++)
                {
                    outputData[i] = inputData[i] - offset;
                }

                // Returns 0, the value the other methods treat as success.
                return 0;
            }
            // A null input gives an empty output and InputDataArrayIsNull.
            outputData = new float[0];
            return (ushort)ErrorCode.InputDataArrayIsNull;
        }

        /// <summary>
        /// ApplyWindowType
        /// </summary>
        public static UInt16 ApplyWindowType<T>(UInt32 sampleSize,
             T[] inputData, WindowType windowingType, out T[] outputData)
        {
            // Sized before validation, so error returns give sampleSize zeros.
            outputData = new T[sampleSize];

            // This overload checks for null and the size limits but takes no sample rate.
            var status = VerifyInputParameters(sampleSize, inputData);
            if (status != 0) { return status; }

            // OutOfMemory stays when T is neither float nor double, and outputData then stays
            // zeros.
            status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                // Copies the whole input array to float, not just the first sampleSize samples.
                float[] data = inputData.Select(x => Convert.ToSingle(x)).ToArray();
                Amstruc settingInfo = new Amstruc();
                // A fixed rate is set, because windowing here gets no rate from the caller.
                settingInfo.SamplingRate = 192000;
                settingInfo.SampleSize = sampleSize;
                settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

                // The WindowType enum value is passed by ref as the native window selector.
                UInt16 typeOfWindow = (ushort)windowingType;
                float ENBW = 0;
                float[] resultData = new float[sampleSize];
                float[] windowCoeffBuffer = new float[sampleSize];

                //Apply window
                status = apply_window(ref settingInfo,
                    data,
                    ref typeOfWindow,
                    windowCoeffBuffer,
                    resultData,
                    ref ENBW);

                // Copies sampleSize windowed samples back as T; the coefficients and the ENBW are
                // not returned.
                for (int i = 0; i < sampleSize; i++)
                {
                    outputData[i] = (T)Convert.ChangeType(resultData[i], typeof(T));
                }
            }

            if (inputData is double[])
            {
                // Double path using AudioMeasDouble.dll.
                double[] data = inputData.Select(x => Convert.ToDouble(x)).ToArray();
                AmstrucDouble settingInfo = new AmstrucDouble();
                settingInfo.SamplingRate = 192000;
                settingInfo.SampleSize = sampleSize;
                settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

                UInt16 typeOfWindow = (ushort)windowingType;
                double ENBW = 0;
                double[] resultData = new double[sampleSize];
                double[] windowCoeffBuffer = new double[sampleSize];

                //Apply window
                status = apply_window_double(ref settingInfo,
                    data,
                    ref typeOfWindow,
                    windowCoeffBuffer,
                    resultData,
                    ref ENBW);

                // Same copy-back of sampleSize samples as the float branch.
                for (int i = 0; i < sampleSize; i++)
                {
                    outputData[i] = (T)Convert.ChangeType(resultData[i], typeof(T));
                }
            }

            // Either the native window status or OutOfMemory for an unsupported T.
            return status;  
        }

        /// <summary>
        /// ComputeFFT
        /// </summary>
        public static UInt16 ComputeFFT<T>(T sampleRate, UInt32 sampleSize, T[] inputData, WindowType windowingType,
          out T[] outputRealData, out T[] outputImagData, out T[] frequencies)
        {
            // Empty outputs are returned if validation or windowing fails.
            outputRealData = new T[0];
            outputImagData = new T[0];
            frequencies = new T[0];

            // Requires a positive rate, a valid power-of-two size and at least sampleSize samples.
            var status = VerifyInputParameters(sampleRate, sampleSize, inputData);
            if (status != 0) { return status; }

            T[] windowedData;
            // Windowing runs first, and its result, not the raw input, is what the FFT receives.
            status = ApplyWindowType(sampleSize, inputData, windowingType, out windowedData);
            if (status != 0)
            {
                return status;
            }

            // OutOfMemory remains when T is neither float nor double.
            status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                // The windowed data is converted to float for compute_fft.
                float[] data = windowedData.Select(x => Convert.ToSingle(x)).ToArray();
                Amstruc settingInfo = new Amstruc();
                settingInfo.SamplingRate = Convert.ToSingle(sampleRate);
                settingInfo.SampleSize = sampleSize;
                settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

                float[] prealOutput = new float[sampleSize];
                float[] pimgOutput = new float[sampleSize];

                //Perform FFT
                status = compute_fft(ref settingInfo,
                    data,
                    prealOutput,
                    pimgOutput);

                // Only bins 0 to sampleSize/2 - 1 are kept; the Nyquist bin and the mirrored upper
                // half are dropped.
                UInt32 binCountWithoutNyquist = sampleSize / 2;
                // Bin spacing is rate over size. With 48000 and 1024, that is 46.875 Hz, and the
                // last kept bin, 511, lies at 23953.125 Hz.
                float deltaFrequency = Convert.ToSingle(sampleRate) / sampleSize;

                outputImagData = new T[binCountWithoutNyquist];
                outputRealData = new T[binCountWithoutNyquist];
                frequencies = new T[binCountWithoutNyquist];

                // Each bin index i gets frequency deltaFrequency * i, with its real and imaginary
                // parts converted back to T.
                for (Int32 i = 0; i < binCountWithoutNyquist; i++)
                {
                    frequencies[i] = (T)Convert.ChangeType(deltaFrequency * i, typeof(T));
                    outputRealData[i] = (T)Convert.ChangeType(prealOutput[i], typeof(T));
                    outputImagData[i] = (T)Convert.ChangeType(pimgOutput[i], typeof(T));
                }
            }

            if (inputData is double[])
            {
                // Double path; it halves the spectrum and spaces the bins in the same way.
                double[] data = windowedData.Select(x => Convert.ToDouble(x)).ToArray();
                AmstrucDouble settingInfo = new AmstrucDouble();

                settingInfo.SamplingRate = Convert.ToDouble(sampleRate);
                settingInfo.SampleSize = sampleSize;
                settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

                double[] prealOutput = new double[sampleSize];
                double[] pimgOutput = new double[sampleSize];

                //Perform FFT
                status = compute_fft_double(ref settingInfo,
                    data,
                    prealOutput,
                    pimgOutput);

                // Same half-spectrum count as the float branch.
                UInt32 binCountWithoutNyquist = sampleSize / 2;
                double deltaFrequency = Convert.ToDouble(sampleRate) / sampleSize;

                outputImagData = new T[binCountWithoutNyquist];
                outputRealData = new T[binCountWithoutNyquist];
                frequencies = new T[binCountWithoutNyquist];
                for (Int32 i = 0; i < binCountWithoutNyquist; i++)
                {
                     frequencies[i] = (T)Convert.ChangeType(deltaFrequency * i, typeof(T));
                     outputRealData[i] = (T)Convert.ChangeType(prealOutput[i], typeof(T));
                     outputImagData[i] = (T)Convert.ChangeType(pimgOutput[i], typeof(T));
                }
            }


            // The status is the FFT's status, or OutOfMemory for an unsupported T.
            return status;
        }


        /// <summary>
        /// MeasureVppScope
        /// </summary>
        public static UInt16 MeasureVppScope<T>(T sampleRate, UInt32 sampleSize, T[] inputData,
            out T vpp)
        {
            // vpp stays 0 and status stays OutOfMemory when T is neither float nor
            // double.
            vpp = (T)Convert.ChangeType(0, typeof(T));

            // No input validation runs here. A null inputData fails both is tests, so the method
            // returns OutOfMemory with vpp 0.
            var status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                // The full input array is converted, and sampleSize is passed separately to the
                // native routine.
                var data = inputData.Select(x => Convert.ToSingle(x)).ToArray();
                // A one-element array receives the native result.
                var Vpp = new float[1];
                status = measure_vpp_scope(Convert.ToSingle(sampleRate), sampleSize, data, Vpp);
                // The value is read from element 0 whatever the status.
                vpp = (T)Convert.ChangeType(Vpp[0], typeof(T));
            }

            if (inputData is double[])
            {
                var data = inputData.Select(x => Convert.ToDouble(x)).ToArray();
                var Vpp = new double[1];
                // Double import, with the rate converted to double.
                status = measure_vpp_scope_double(Convert.ToDouble(sampleRate), sampleSize, data, Vpp);
                vpp = (T)Convert.ChangeType(Vpp[0], typeof(T));
            }

            return status;
        }

        /// <summary>
        /// MeasurePosWidth
        /// </summary>
        public static UInt16 MeasurePosWidth<T>(T sampleRate, UInt32 sampleSize, T[] inputData,
         out T posWidth)
        {
            // Same structure as MeasureVppScope: no validation, and OutOfMemory for null data or
            // an unsupported T.
            posWidth = (T)Convert.ChangeType(0, typeof(T));

            var status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var data = inputData.Select(x => Convert.ToSingle(x)).ToArray();
                var PosWidth = new float[1];
                // The positive width arrives in element 0 of PosWidth.
                status = measure_pos_width(Convert.ToSingle(sampleRate), sampleSize, data, PosWidth);
                posWidth = (T)Convert.ChangeType(PosWidth[0], typeof(T));
            }

            if (inputData is double[])
            {
                var data = inputData.Select(x => Convert.ToDouble(x)).ToArray();
                var PosWidth = new double[1];
                // Double counterpart through AudioMeasDouble.dll.
                status = measure_pos_width_double(Convert.ToDouble(sampleRate), sampleSize, data, PosWidth);
                posWidth = (T)Convert.ChangeType(PosWidth[0], typeof(T));
            }

            return status;
        }

        /// <summary>
        /// MeasureNegWidth
        /// </summary>
        public static UInt16 MeasureNegWidth<T>(T sampleRate, UInt32 sampleSize, T[] inputData,
            out T negWidth)
        {
            // Starts at zero; unchanged if neither branch runs.
            negWidth = (T)Convert.ChangeType(0, typeof(T));

            var status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var data = inputData.Select(x => Convert.ToSingle(x)).ToArray();

                var NegWidth = new float[1];
                // The native negative-width result is written into NegWidth[0].
                status = measure_neg_width(Convert.ToSingle(sampleRate), sampleSize, data, NegWidth);
                negWidth = (T)Convert.ChangeType(NegWidth[0], typeof(T));
            }

            if (inputData is double[])
            {
                var data = inputData.Select(x => Convert.ToDouble(x)).ToArray();

                var NegWidth = new double[1];
                // The double path mirrors the float path.
                status = measure_neg_width_double(Convert.ToDouble(sampleRate), sampleSize, data, NegWidth);
                negWidth = (T)Convert.ChangeType(NegWidth[0], typeof(T));
            }

            return status;
        }

        /// <summary>
        /// MeasureRiseOvershoot
        /// </summary>
        public static UInt16 MeasureRiseOvershoot<T>(T sampleRate, UInt32 sampleSize, T[] inputData,
           out T riseOvershoot)
        {
            // Same zero default and OutOfMemory fallback as the other scope methods.
            riseOvershoot = (T)Convert.ChangeType(0, typeof(T));

            var status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var data = inputData.Select(x => Convert.ToSingle(x)).ToArray();

                var RiseOvershoot = new float[1];
                // The rise overshoot arrives in RiseOvershoot[0].
                status = measure_rise_overshoot(Convert.ToSingle(sampleRate), sampleSize, data, RiseOvershoot);
                riseOvershoot = (T)Convert.ChangeType(RiseOvershoot[0], typeof(T));
            }

            if (inputData is double[])
            {
                var data = inputData.Select(x => Convert.ToDouble(x)).ToArray();

                var riseOvershootOp = new double[1];
                // The double result array has its own name but the same one-element layout.
                status = measure_rise_overshoot_double(Convert.ToDouble(sampleRate), sampleSize, data, riseOvershootOp);
                riseOvershoot = (T)Convert.ChangeType(riseOvershootOp[0], typeof(T));
            }

            return status;
        }

        /// <summary>
        /// MeasureFallOvershoot
        /// </summary>
        public static UInt16 MeasureFallOvershoot<T>(T sampleRate, UInt32 sampleSize, T[] inputData, out T fallOvershoot)
        {
            // Zero default; OutOfMemory when T is not float or double.
            fallOvershoot = (T)Convert.ChangeType(0, typeof(T));

            var status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var data = inputData.Select(x => Convert.ToSingle(x)).ToArray();

                var FallOvershoot = new float[1];
                // The fall overshoot is written into FallOvershoot[0].
                status = measure_fall_overshoot(Convert.ToSingle(sampleRate), sampleSize, data, FallOvershoot);
                fallOvershoot = (T)Convert.ChangeType(FallOvershoot[0], typeof(T));
            }

            if (inputData is double[])
            {
                var data = inputData.Select(x => Convert.ToDouble(x)).ToArray();

                var fallOvershootOp = new double[1];
                // Double path through AudioMeasDouble.dll.
                status = measure_fall_overshoot_double(Convert.ToDouble(sampleRate), sampleSize, data, fallOvershootOp);
                fallOvershoot = (T)Convert.ChangeType(fallOvershootOp[0], typeof(T));
            }

            return status;
        }

        /// <summary>
        /// MeasurePeriod
        /// </summary>
        public static UInt16 MeasurePeriod<T>(T sampleRate, UInt32 sampleSize, T[] inputData,
             out T period)
        {
            // Zero default; there is no validation of rate or size before the native call.
            period = (T)Convert.ChangeType(0, typeof(T));

            var status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var Period = new float[1];
                var data = inputData.Select(x => Convert.ToSingle(x)).ToArray();
                // The period is read from Period[0] after the call.
                status = measure_period(Convert.ToSingle(sampleRate), sampleSize, data, Period);
                period = (T)Convert.ChangeType(Period[0], typeof(T));
            }

            if (inputData is double[])
            {
                var Period = new double[1];
                var data = inputData.Select(x => Convert.ToDouble(x)).ToArray();
                // Double counterpart with a double rate.
                status = measure_period_double(Convert.ToDouble(sampleRate), sampleSize, data, Period);
                period = (T)Convert.ChangeType(Period[0], typeof(T));
            }

            return status;
        }

        /// <summary>
        /// MeasureFrequencyScope
        /// </summary>
        public static UInt16 MeasureFrequencyScope<T>(T sampleRate, UInt32 sampleSize, T[] inputData,
            out T freqScope)
        {
            // Zero default; OutOfMemory for null data or an unsupported T.
            freqScope = (T)Convert.ChangeType(0, typeof(T));

            var status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var frequencyScope = new float[1];

                var data = inputData.Select(x => Convert.ToSingle(x)).ToArray();
                // The native result goes into frequencyScope[0].
                status = measure_freq_scope(Convert.ToSingle(sampleRate), sampleSize, data, frequencyScope);
                freqScope = (T)Convert.ChangeType(frequencyScope[0], typeof(T));
            }

            if (inputData is double[])
            {
                var frequencyScope = new double[1];

                var data = inputData.Select(x => Convert.ToDouble(x)).ToArray();
                // Double path, same layout.
                status = measure_freq_scope_double(Convert.ToDouble(sampleRate), sampleSize, data, frequencyScope);
                freqScope = (T)Convert.ChangeType(frequencyScope[0], typeof(T));
            }

            return status;
        }

        /// <summary>
        /// MeasureDutyCycle
        /// </summary>
        public static UInt16 MeasureDutyCycle<T>(T sampleRate, UInt32 sampleSize, T[] inputData,
        out T dutyCycle)
        {
            // Zero default with the OutOfMemory fallback.
            dutyCycle = (T)Convert.ChangeType(0, typeof(T));

            var status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var DutyCycle = new float[1];
                var data = inputData.Select(x => Convert.ToSingle(x)).ToArray();
                // The duty cycle is returned through DutyCycle[0].
                status = measure_duty_cycle(Convert.ToSingle(sampleRate), sampleSize, data, DutyCycle);
                dutyCycle = (T)Convert.ChangeType(DutyCycle[0], typeof(T));
            }

            if (inputData is double[])
            {
                var DutyCycle = new double[1];
                var data = inputData.Select(x => Convert.ToDouble(x)).ToArray();
                // Double counterpart of the duty-cycle call.
                status = measure_duty_cycle_double(Convert.ToDouble(sampleRate), sampleSize, data, DutyCycle);
                dutyCycle = (T)Convert.ChangeType(DutyCycle[0], typeof(T));
            }

            return status;
        }

        /// <summary>
        /// MeasureFallTime
        /// </summary>
        public static UInt16 MeasureFallTime<T>(T sampleRate, UInt32 sampleSize, T[] inputData,
          out T fallTime)
        {
            // Zero default; no validation runs.
            fallTime = (T)Convert.ChangeType(0, typeof(T));

            var status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var FallTime = new float[1];
                var data = inputData.Select(x => Convert.ToSingle(x)).ToArray();

                // The fall time is returned through FallTime[0].
                status = measure_fall_time(Convert.ToSingle(sampleRate), sampleSize, data, FallTime);
                fallTime = (T)Convert.ChangeType(FallTime[0], typeof(T));
            }

            if (inputData is double[])
            {
                var FallTime = new double[1];
                var data = inputData.Select(x => Convert.ToDouble(x)).ToArray();

                // Double path through AudioMeasDouble.dll.
                status = measure_fall_time_double(Convert.ToDouble(sampleRate), sampleSize, data, FallTime);
                fallTime = (T)Convert.ChangeType(FallTime[0], typeof(T));
            }

            return status;
        }

        /// <summary>
        /// MeasureRiseTime
        /// </summary>
        public static UInt16 MeasureRiseTime<T>(T sampleRate, UInt32 sampleSize, T[] inputData,
            out T riseTime)
        {
            // Zero default; the same fallback as the other scope methods.
            riseTime = (T)Convert.ChangeType(0, typeof(T));

            var status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                var RiseTime = new float[1];
                var data = inputData.Select(x => Convert.ToSingle(x)).ToArray();

                // The rise time arrives in RiseTime[0].
                status = measure_rise_time(Convert.ToSingle(sampleRate), sampleSize, data, RiseTime);
                riseTime = (T)Convert.ChangeType(RiseTime[0], typeof(T));
            }

            if (inputData is double[])
            {
                var RiseTime = new double[1];
                var data = inputData.Select(x => Convert.ToDouble(x)).ToArray();

                // Double counterpart of the rise-time call.
                status = measure_rise_time_double(Convert.ToDouble(sampleRate), sampleSize, data, RiseTime);
                riseTime = (T)Convert.ChangeType(RiseTime[0], typeof(T));
            }

            return status;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// measureXtalk
        /// </summary>
        private static UInt16 measureXtalk(float sampleRate, UInt32 sampleSize,
            float[] refChannelData, float[] measChannelData, MeasurementUnit unit, out float measXtalk)
        {
            //create Amstruc
            Amstruc settingInfo = new Amstruc();

            // Settings for one record of sampleSize samples at the caller's rate.
            settingInfo.SamplingRate = sampleRate;
            settingInfo.SampleSize = sampleSize;
            settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.


            //measure_Xtalk
            float measENBW = 0;
            float amplitude = 0;
            //Both float array should be greater then sampleSize
            float[] tempfftBuffer1 = new float[sampleSize];
            // Two FFT scratch arrays and a window array, each of sampleSize entries, are allocated
            // on every call.
            float[] tempfftBuffer2 = new float[sampleSize];
            float[] windowBuffer = new float[sampleSize];

            // The measured channel's level relative to the reference comes back through amplitude.
            UInt16 status = measure_Xtalk(ref settingInfo, refChannelData, measChannelData, tempfftBuffer1, tempfftBuffer2, windowBuffer, ref measENBW, ref amplitude);

            // The unit conversion runs whatever the status; MeasureXTalk keeps the value only when
            // status is 0. In percent mode, 0.001 becomes 0.1.
            amplitude = (unit == MeasurementUnit.dB) ? (float)UnitConverter.ConvertTodB(amplitude) : (amplitude * 100);
            measXtalk = amplitude;

            return status;
        }

        /// <summary>
        /// measureThdn
        /// </summary>
        private static ushort measureThdn<T>(T sampleRate, UInt32 sampleSize, T[] inputData, T customFreq,
            out T ThdnRatio, out T ThdnLevel, out T Sinad)
        {
            // The outputs start at zero, and they stay zero with status OutOfMemory
            // when T is neither float nor double.
            ThdnRatio = (T)Convert.ChangeType(0, typeof(T));
            ThdnLevel = (T)Convert.ChangeType(0, typeof(T));
            Sinad = (T)Convert.ChangeType(0, typeof(T));

            // The default status when T is neither float nor double.
            var status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                // Converts the record to a float array for the native call.
                var data = Array.ConvertAll<T, float>(inputData, i => Convert.ToSingle(i));

                //create Amstruc
                Amstruc settingInfo = new Amstruc();

                settingInfo.SamplingRate = Convert.ToSingle(sampleRate);
                settingInfo.SampleSize = sampleSize;
                settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

                //For THDN measurement
                //CustomFreq
                float customFreqVal = 1000;
                // These starting values, with customFreqVal, are what the outputs hold if the
                // native call leaves its ref arguments untouched.
                float THDN_level = 0.0000000000001F;
                float sinad = -1000;

                //Temporary buffer
                float[] tempBuff1 = new float[sampleSize];
                float[] tempBuff2 = new float[sampleSize];
                float[] tempBuff3 = new float[sampleSize];

                // customFreqVal is passed in the THD+N ratio slot, so after the call it holds the
                // ratio, not a frequency. The actual custom frequency goes in as the second
                // argument.
                status = measure_THDN(ref settingInfo, Convert.ToSingle(customFreq), data, tempBuff1, tempBuff2, tempBuff3, ref customFreqVal, ref THDN_level, ref sinad);

                // The ratio, level and SINAD are copied out even when status is nonzero; callers
                // test status before using them.
                ThdnRatio = (T)Convert.ChangeType(customFreqVal, typeof(T));
                ThdnLevel = (T)Convert.ChangeType(THDN_level, typeof(T));
                Sinad = (T)Convert.ChangeType(sinad, typeof(T));
            }

            if (inputData is double[])
            {
                // Double path, converting the record to double.
                var data = Array.ConvertAll<T, double>(inputData, i => Convert.ToDouble(i));

                //create Amstruc
                AmstrucDouble settingInfo = new AmstrucDouble();

                settingInfo.SamplingRate = Convert.ToDouble(sampleRate);
                settingInfo.SampleSize = sampleSize;
                settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

                //For THDN measurement
                //CustomFreq
                double customFreqVal = 1000;
                double THDN_level = 0.0000000000001;
                double sinad = -1000;

                //Temporary buffer
                double[] tempBuff1 = new double[sampleSize];
                double[] tempBuff2 = new double[sampleSize];
                double[] tempBuff3 = new double[sampleSize];

                // The double import, with double buffers and double ref results.
                status = measure_THDN_double(ref settingInfo, Convert.ToSingle(customFreq), data, tempBuff1, tempBuff2, tempBuff3, ref customFreqVal, ref THDN_level, ref sinad);

                ThdnRatio = (T)Convert.ChangeType(customFreqVal, typeof(T));
                ThdnLevel = (T)Convert.ChangeType(THDN_level, typeof(T));
                Sinad = (T)Convert.ChangeType(sinad, typeof(T));
            }

            // The native status, or OutOfMemory for an unsupported T.
            return status;
        }

        /// <summary>
        /// measureThd
        /// </summary>
        private static ushort measureThd<T>(T sampleRate, UInt32 sampleSize, UInt16 HarmonicsCount, UInt16[] Harmonics,
            T[] inputData, T customFreq, out T ENBW, out T THD_ratio_result, out T THD_level_result, out UInt16 BarChartCount, out T[] BarChartBuff)
        {
            // All outputs start at zero, and BarChartCount at 1.
            ENBW = (T)Convert.ChangeType(0, typeof(T));
            THD_ratio_result = (T)Convert.ChangeType(0, typeof(T));
            THD_level_result = (T)Convert.ChangeType(0, typeof(T));
            BarChartCount = 1;
            // Sized by HarmonicsCount, so callers receive one bar value per requested order.
            BarChartBuff = new T[HarmonicsCount];

            // Kept when T matches neither branch.
            UInt16 status = (ushort)ErrorCode.OutOfMemory;

            if (inputData is float[])
            {
                // Converts the record to float for the native THD call.
                var data = Array.ConvertAll<T, float>(inputData, i => Convert.ToSingle(i));

                //create Amstruc
                Amstruc settingInfo = new Amstruc();

                settingInfo.SamplingRate = Convert.ToSingle(sampleRate);
                settingInfo.SampleSize = sampleSize;
                settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

                //MEASURE THD
                float enbwValue = 0;
                // Starting values that stay in place if the native call does not write the ratio
                // or the level.
                float thd_ratio = -1000;
                float thd_level = 0.00000000000001F;
                UInt16 barChartCount = 1;

                //Temporary Buffer
                float[] tempBuff1 = new float[sampleSize];
                float[] tempBuff2 = new float[sampleSize];
                float[] tempBuff3 = new float[sampleSize];
                // The native routine fills this with one value per requested harmonic.
                float[] barChartBuff = new float[HarmonicsCount];

                // The harmonic list and its count go in together, with three sampleSize scratch
                // buffers.
                status = measure_THD(ref settingInfo, Convert.ToSingle(customFreq), HarmonicsCount, Harmonics, data,
                                            tempBuff1, tempBuff2, tempBuff3, ref enbwValue, ref thd_ratio, ref thd_level, ref barChartCount,
                                            barChartBuff);

                ENBW = (T)Convert.ChangeType(enbwValue, typeof(T));
                THD_ratio_result = (T)Convert.ChangeType(thd_ratio, typeof(T));
                THD_level_result = (T)Convert.ChangeType(thd_level, typeof(T));
                // The bar count from the native call is passed through unchanged.
                BarChartCount = barChartCount;

                // Copies HarmonicsCount bar values back as T.
                for (int i = 0; i < HarmonicsCount; i++)
                {
                    BarChartBuff[i] = (T)Convert.ChangeType(barChartBuff[i], typeof(T));
                }
            }

            if (inputData is double[])
            {
                var data = Array.ConvertAll<T, double>(inputData, i => Convert.ToDouble(i));

                //create Amstruc
                AmstrucDouble settingInfo = new AmstrucDouble();

                settingInfo.SamplingRate = Convert.ToDouble(sampleRate);
                settingInfo.SampleSize = sampleSize;
                settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

                //MEASURE THD
                double enbwValue = 0;
                double thd_ratio = -1000;
                double thd_level = 0.00000000000001;
                UInt16 barChartCount = 1;

                //Temporary Buffer
                double[] tempBuff1 = new double[sampleSize];
                double[] tempBuff2 = new double[sampleSize];
                double[] tempBuff3 = new double[sampleSize];
                double[] barChartBuff = new double[HarmonicsCount];

                // Resolves to the AmstrucDouble overload of measure_THD.
                status = measure_THD(ref settingInfo, Convert.ToSingle(customFreq), HarmonicsCount, Harmonics, data,
                                            tempBuff1, tempBuff2, tempBuff3, ref enbwValue, ref thd_ratio, ref thd_level, ref barChartCount,
                                            barChartBuff);

                ENBW = (T)Convert.ChangeType(enbwValue, typeof(T));
                THD_ratio_result = (T)Convert.ChangeType(thd_ratio, typeof(T));
                THD_level_result = (T)Convert.ChangeType(thd_level, typeof(T));
                BarChartCount = barChartCount;

                // Double bar values are copied back the same way as in the float branch.
                for (int i = 0; i < HarmonicsCount; i++)
                {
                    BarChartBuff[i] = (T)Convert.ChangeType(barChartBuff[i], typeof(T));
                }
            }

            // Outputs are set even when status is nonzero.
            return status;
        }

        /// <summary>
        /// measurePhase
        /// </summary>
        private static ushort measurePhase(float sampleRate, UInt32 sampleSize,
            float[] refChannelData, float[] measChannelData, out float measPhase)
        {
            //create Amstruc
            Amstruc settingInfo = new Amstruc();

            // Settings for a single two-channel record.
            settingInfo.SamplingRate = sampleRate;
            settingInfo.SampleSize = sampleSize;
            settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

            //measure_Phase
            float ENBW = 0;
            float amplitude = 0;
            //Both float should be greater then samplesize

            float[] tempfftBuffer1 = new float[sampleSize];
            float[] tempfftBuffer2 = new float[sampleSize];
            float[] windowBuffer = new float[sampleSize];

            // The reference channel and the measured channel are passed in that order, with
            // scratch buffers of sampleSize entries.
            UInt16 status = measure_Phase(ref settingInfo, refChannelData, measChannelData, tempfftBuffer1, tempfftBuffer2, windowBuffer, ref ENBW, ref amplitude);
            // The phase result is returned unchanged, with no unit conversion.
            measPhase = amplitude;
            return status;
        }

        /// <summary>
        /// measureDfd
        /// </summary>
        private static ushort measureDfd(float sampleRate, UInt32 sampleSize, float[] inputTimeData, UInt16 DFDMeasType, out float DFDResult)
        {
            //create Amstruc
            Amstruc settingInfo = new Amstruc();

            // One record's settings at the caller's rate.
            settingInfo.SamplingRate = sampleRate;
            settingInfo.SampleSize = sampleSize;
            settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

            //measure_DFD
            float ENBW = 0;
            float amplitude = 0;
            //Both float array should be greater then sampleSize
            float[] tempfftBuffer1 = new float[sampleSize];
            float[] tempfftBuffer2 = new float[sampleSize];
            float[] windowBuffer = new float[sampleSize];

            // DFDMeasType is passed by value, so any value the native call writes back does not
            // reach the caller.
            UInt16 status = measure_DFD(ref settingInfo, inputTimeData, tempfftBuffer1, tempfftBuffer2, windowBuffer, ref ENBW,
                ref DFDMeasType, ref amplitude);

            // The raw DFD value; MeasureDFD applies the unit conversion.
            DFDResult = amplitude;

            return status;
        }

        /// <summary>
        /// MeasureImd
        /// </summary>
        private static UInt16 measureImd(float sampleRate, UInt32 sampleSize, float higherFreq, float lowerFreq,
             float[] inputTimeData, out float IMDResult)
        {
            //create Amstruc
            Amstruc settingInfo = new Amstruc();

            settingInfo.SamplingRate = sampleRate;
            settingInfo.SampleSize = sampleSize;
            settingInfo.range = 1; //Range information purpose only. This parameter will not be used internally.

            // The tone pair is packed into the struct expected by measure_IMD.
            Amimdstruc imdInfo = new Amimdstruc();
            imdInfo.Higherfrequency = higherFreq;
            imdInfo.Lowerfrequency = lowerFreq;

            float enbw = 0;
            float amplitude = 0;
            //Both float array should be greater then sampleSize
            float[] tempFftBuffer1 = new float[sampleSize];
            float[] tempFftBuffer2 = new float[sampleSize];
            float[] windowBuffer = new float[sampleSize];

            // Scratch buffers of sampleSize entries; the IMD value returns through amplitude.
            UInt16 status = measure_IMD(ref settingInfo, ref imdInfo, inputTimeData, tempFftBuffer1, tempFftBuffer2, windowBuffer, ref enbw, ref amplitude);
            IMDResult = amplitude;
            return status;
        }
        #endregion

        #region Input Verification Methods

        /// <summary>
        /// This method checks whether a number is power of two or not.
        /// </summary>
        private static bool IsPowerOfTwo(ulong x)
        {
            // x & (x - 1) clears the lowest set bit, so the result is 0 only for a single-bit
            // value. 256 & 255 is 0, so 256 passes; 384 & 383 is 256, so 384 fails. The x != 0
            // test excludes zero.
            return (x != 0) && ((x & (x - 1)) == 0);
        }
        /// <summary>
        /// This is an utility function which performs basic verification of parameters that accepts
        /// samplerate, samplesize, measurement count and an array.
        /// </summary>
        private static UInt16 VerifyInputParameters<T>
            (T _sampleRate, UInt32 sampleSize, UInt32 measCount, T[] inputData)
        {
            // Convert.ToUInt32 rounds a fractional rate to the nearest integer, so 0.4 becomes 0
            // and fails the check below. A rate below -0.5 throws OverflowException instead of
            // returning a status.
            UInt32 sampleRate = Convert.ToUInt32(_sampleRate);

            // poor input verification
            if (sampleRate <= 0) { return (ushort)ErrorCode.SampleRateNotValid; } // Invalid SamplingRate!

            // The checks run in order, and the first failure is returned. Size checks come before
            // the null check, so a null array with a bad size reports the size error.
            if (measCount < MinMeasCount) { return (ushort)ErrorCode.MeasCountLessThanMin; } // Invalid measurement count!

            if (sampleSize < MinSampleSize) { return (ushort)ErrorCode.SampleSizeLessThanMin; } // Sample size is smaller than minimum limit!

            if (sampleSize > MaxSampleSize) { return (ushort)ErrorCode.SampleSizeExceedMax; } // Sample size is larger than maximum limit!

            // Sample size should be power of 2
            if (!IsPowerOfTwo(sampleSize)) { return (ushort)ErrorCode.SampleSizeNotPowerOfTwo; } // Sample size is not power of 2!.

            // input array cannot be null
            if (inputData == null) return (ushort)ErrorCode.InputDataArrayIsNull;


            // total number of records in input array 
            UInt32 totalRecordInInput = sampleSize * measCount;

            // Longer input is allowed. With sampleSize 512 and measCount 4, at least 2048 samples
            // are needed; 2047 returns InsufficientInputDataLength.
            if (inputData.Length < totalRecordInInput) //(Sample size * Meas count)
            {
                return (ushort)ErrorCode.InsufficientInputDataLength;
            }

            //Verification ended.
            //Please goto next function!
            return (ushort)ErrorCode.NoError;
        }
        /// <summary>
        /// This is an utility function which performs basic verification of parameters in the AMS 
        /// and FFT functions that accepts samplesize and an array.
        /// </summary>
        private static UInt16 VerifyInputParameters<T>(UInt32 sampleSize, T[] inputData)
        {
            // input array cannot be null
            if (inputData == null) return (ushort)ErrorCode.InputDataArrayIsNull;

            // Unlike the four-argument overload, this one tests for null before the size checks
            // and does not compare the data length with sampleSize.
            if (sampleSize < MinSampleSize) { return (ushort)ErrorCode.SampleSizeLessThanMin; } // Sample size is smaller than minimum limit!

            if (sampleSize > MaxSampleSize) { return (ushort)ErrorCode.SampleSizeExceedMax; } // Sample size is larger than maximum limit!

            // Sample size should be power of 2
            if (!IsPowerOfTwo(sampleSize)) { return (ushort)ErrorCode.SampleSizeNotPowerOfTwo; } // Sample size is not power of 2!.

            // Input verification ended.
            //Please goto next function!
            return (ushort)ErrorCode.NoError;
        }
        /// <summary>
        /// This is an utility function which performs basic verification of parameters that accepts
        /// samplerate, samplesize and an array.
        /// </summary>
        private static UInt16 VerifyInputParameters<T>(T _sampleRate, UInt32 sampleSize, T[] inputData)
        {
            // Same rounding and overflow behaviour as the four-argument overload. Here the null
            // check runs before the rate check.
            UInt32 sampleRate = Convert.ToUInt32(_sampleRate);

            // input array cannot be null
            if (inputData == null) return (ushort)ErrorCode.InputDataArrayIsNull;

            // poor input verification
            if (sampleRate <= 0) { return (ushort)ErrorCode.SampleRateNotValid; } // Invalid SamplingRate!

            if (sampleSize < MinSampleSize) { return (ushort)ErrorCode.SampleSizeLessThanMin; } // Sample size is smaller than minimum limit!

            if (sampleSize > MaxSampleSize) { return (ushort)ErrorCode.SampleSizeExceedMax; } // Sample size is larger than maximum limit!

            // Sample size should be power of 2
            if (!IsPowerOfTwo(sampleSize)) { return (ushort)ErrorCode.SampleSizeNotPowerOfTwo; } // Sample size is not power of 2!.

            // At least one record is required, with no measCount involved.
            if (inputData.Length < sampleSize) { return (ushort)ErrorCode.InsufficientInputDataLength; }

            // Input verification ended.
            //Please goto next function!
            return (ushort)ErrorCode.NoError;
        }

        // VerifyHarmonicComponents
        private static UInt16 VerifyHarmonicComponents(UInt16[] harmonicComponents)
        {
            // Order 1 and any order above 20 are refused. The length limit of 19 is checked only
            // when the orders themselves pass.
            if (harmonicComponents != null)
            {
                // Verify Harmonic Components for missing and extra components
                if (harmonicComponents.Contains((ushort)1) || // Harmonic contains a fundamental
                      harmonicComponents.Any(item => item > MAX_HARMONICS_SUPPORTED))
                {
                    // Valid Range is 2 - 20  order
                    return (ushort)ErrorCode.InvalidHarmonicInput;
                }
                else if ((ushort)harmonicComponents.Length > (MAX_HARMONICS_SUPPORTED - 1))
                {
                    //Minimum harmoincs to allow noise measurement 
                    return (ushort)ErrorCode.HarmonicComponentsArrayExceedMax;
                }
                else
                {
                    // Reached for a list of at most 19 orders, none equal to 1 and none above 20.
                    return (ushort)ErrorCode.NoError;
                }
            }

            // A null list is refused with the same code as an out-of-range order. Callers
            // therefore see InvalidHarmonicInput for null rather than
            // HarmonicComponentsArrayIsNull.
            return (ushort)ErrorCode.InvalidHarmonicInput;
        }

        #endregion

        /// <summary>
        /// GetEnumDescription
        /// </summary>
        private static String GetEnumDescription(Enum value)
        {
            // Finds the enum field by its name and reads its DescriptionAttribute.
            DescriptionAttribute[] da = (DescriptionAttribute[])(value.GetType().GetField(value.ToString()))
                .GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Falls back to the member name when no Description attribute is present.
            return da.Length > 0 ? da[0].Description : value.ToString();
        }
    }
}
