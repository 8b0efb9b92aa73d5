using System;
using System.Collections.Generic;

namespace Keysight.BG1000A
{
    /// <summary>
    /// This class provides various measurement or analysis utility
    /// </summary>
    public static class MeasUtility
    {
        /// <summary>
        /// Analyzes a sequence of numbers and find all the peaks based on the below criterias.
        /// (a)Peak height or peak magnitude where the array value is greater than a specified threshold (noise floor).
        /// This threshold can be below zero for bipolar input array for when vertical range has been shifted upwards.
        /// (b)Minimum peak distance between the peaks.
        /// </summary>
        /// <param name="threshold">Minimum value threshold needed by algorithm to determine the lower noise floor point in the spectrum.</param>
        /// <param name="minPeakDistance"> Minimum peak distance between a peak and the next peak.</param>
        /// <param name="peaks">Peaks found.</param>
        /// <returns>Error code, see ErrorCode</returns>
        public static ushort FindPeaks<T>(T[] numbers, int percentOfPeak, T threshold, int minPeakDistance, out List<PeakDefinition<T>> peaks)
        {
            // The list is created before any check, so callers always get a non-null list, empty
            // on every error return.
            peaks = new List<PeakDefinition<T>>();

            if (License.IsValid() == false)
            {
                return License.GetErrorCode();
            }

            if (numbers == null)
            {
                return ((ushort)ErrorCode.NumbersArrayIsNull);
            }

            // Only float and double arrays are scanned; any other element type returns NoError
            // with no peaks.
            if (numbers is float[])
            {
                // Both end samples are skipped because a peak must be strictly greater than both
                // neighbours, so arrays shorter than three give no peaks.
                for (int i = 1; i < numbers.Length - 1; i++)
                {
                    if ((Convert.ToSingle(numbers[i]) >= Convert.ToSingle(threshold)) && //find array index with value greater than or equal threshold
                        (Convert.ToSingle(numbers[i]) > Convert.ToSingle(numbers[i + 1])) &&
                        (Convert.ToSingle(numbers[i]) > Convert.ToSingle(numbers[i - 1])))
                    {
                        PeakDefinition<T> pd = new PeakDefinition<T>
                        {
                            PeakIndex = i,
                            PeakMagnitude = (T)Convert.ChangeType(numbers[i], typeof(T)),
                            PeakWidthPercentage = (T)Convert.ChangeType(FindPeakWidth(numbers, i, percentOfPeak), typeof(T)), //to find all the bins to the left and right
                                                                                                                                // with amplitude larger than percentage of peak
                            PeakWidthThreshold = (T)Convert.ChangeType(FindPeakWidthThreshold(numbers, i, threshold), typeof(T)), //to find all the bins to the left and right
                                                                                                                                   // with amplitude larger than specified threshold
                        };
                        peaks.Add(pd);

                        // Skipping minPeakDistance extra samples on top of the loop step means the
                        // next candidate is at least minPeakDistance + 1 bins away; a negative
                        // value could move the index backwards.
                        i += minPeakDistance;
                    }
                }
            }

            if (numbers is double[])
            {
                for (int i = 1; i < numbers.Length - 1; i++)
                {
                    if ((Convert.ToDouble(numbers[i]) >= Convert.ToDouble(threshold)) && //find array index with value greater than or equal threshold
                        (Convert.ToDouble(numbers[i]) > Convert.ToDouble(numbers[i + 1])) &&
                        (Convert.ToDouble(numbers[i]) > Convert.ToDouble(numbers[i - 1])))
                    {
                        PeakDefinition<T> pd = new PeakDefinition<T>
                        {
                            PeakIndex = i,
                            PeakMagnitude = (T)Convert.ChangeType(numbers[i], typeof(T)),
                            PeakWidthPercentage = (T)Convert.ChangeType(FindPeakWidth(numbers, i, percentOfPeak), typeof(T)), //to find all the bins to the left and right
                                                                                                                                // with amplitude larger than percentage of peak
                            PeakWidthThreshold = (T)Convert.ChangeType(FindPeakWidthThreshold(numbers, i, threshold), typeof(T)), //to find all the bins to the left and right
                                                                                                                                   // with amplitude larger than specified threshold
                        };
                        peaks.Add(pd);

                        i += minPeakDistance;
                    }
                }
            }

            return ((ushort)ErrorCode.NoError);
        }

        /// <summary>
        /// To find the valleys of an input sequence based on the below criterias.
        /// (a)Valley height or valley magnitude where the array value is smaller than or equal to a specified threshold (noise floor). 
        /// (b)Minimum valley distance between the valleys found. 
        /// </summary>
        /// <param name="numbers">Input sequence of numbers.</param>
        /// <param name="threshold">Maximum value threshold needed by algorithm to determine the upper noise floor point in the spectrum.</param>
        /// <param name="minValleyDistance">Minimum valley distance between valleys. </param>
        /// <returns>Error code, see ErrorCode</returns>
        public static ushort FindValleys<T>(T[] numbers, int percentOfValley, T threshold, int minValleyDistance, out List<PeakDefinition<T>> valleys)
        {
            valleys = new List<PeakDefinition<T>>();

            if (License.IsValid() == false)
            {
                return License.GetErrorCode();
            }

            if (numbers == null)
            {
                return ((ushort)ErrorCode.NumbersArrayIsNull);
            }

            if (numbers is float[])
            {
                // Same scan as FindPeaks with comparisons reversed: a valley is at or below
                // threshold and strictly below both neighbours.
                for (int i = 1; i < numbers.Length - 1; i++)
                {
                    if ((Convert.ToSingle(numbers[i]) <= Convert.ToSingle(threshold)) && //find array index with value smaller than or equal threshold
                        (Convert.ToSingle(numbers[i]) < Convert.ToSingle(numbers[i + 1])) &&
                        (Convert.ToSingle(numbers[i]) < Convert.ToSingle(numbers[i - 1])))
                    {
                        PeakDefinition<T> pd = new PeakDefinition<T>
                        {
                            PeakIndex = i,
                            PeakMagnitude = (T)Convert.ChangeType(numbers[i], typeof(T)),
                            PeakWidthPercentage = (T)Convert.ChangeType(FindValleyWidth(numbers, i, percentOfValley), typeof(T)), //to find all the bins to the left and right, with amplitude smaller than percentage of valley
                            PeakWidthThreshold = (T)Convert.ChangeType(FindValleyWidthThreshold(numbers, i, threshold), typeof(T)), //to find all the bins to the left and right, with amplitude smaller than specified threshold
                        };
                        valleys.Add(pd);

                        // As in FindPeaks, the next candidate starts minValleyDistance + 1 bins
                        // later.
                        i += minValleyDistance;
                    }
                }
            }

            if (numbers is double[])
            {
                for (int i = 1; i < numbers.Length - 1; i++)
                {
                    if ((Convert.ToDouble(numbers[i]) <= Convert.ToDouble(threshold)) && //find array index with value smaller than or equal threshold
                        (Convert.ToDouble(numbers[i]) < Convert.ToDouble(numbers[i + 1])) &&
                        (Convert.ToDouble(numbers[i]) < Convert.ToDouble(numbers[i - 1])))
                    {
                        PeakDefinition<T> pd = new PeakDefinition<T>
                        {
                            PeakIndex = i,
                            PeakMagnitude = (T)Convert.ChangeType(numbers[i], typeof(T)),
                            PeakWidthPercentage = (T)Convert.ChangeType(FindValleyWidth(numbers, i, percentOfValley), typeof(T)), //to find all the bins to the left and right, with amplitude smaller than percentage of valley
                            PeakWidthThreshold = (T)Convert.ChangeType(FindValleyWidthThreshold(numbers, i, threshold), typeof(T)), //to find all the bins to the left and right, with amplitude smaller than specified threshold
                        };
                        valleys.Add(pd);

                        i += minValleyDistance;
                    }
                }
            }

            return ((ushort)ErrorCode.NoError);
        }

        /// <summary>
        /// Width in bins between the first samples each side that fall below percentOfPeak of the
        /// peak; if none falls, the edges default to 0 and numbers.Length.
        /// </summary>
        private static int FindPeakWidth<T>(T[] numbers, int peakIndex, int percentOfPeak)
        {
            int peakWidth;
            var minIndex = 0;
            var maxIndex = numbers.Length;
            double peakValue = Convert.ToDouble(numbers[peakIndex]);
            double tmpPeakValue;
            double ratio = percentOfPeak / 100.0;

            // A negative peak is divided by the ratio so the cutoff still lies below it: peak -10
            // with 50 percent gives a cutoff of -20, while peak 10 gives 5.
            if (peakValue >= 0)
            {
                // Index 0 is never examined, so a left crossing at the first sample leaves
                // minIndex at 0.
                for (int i = peakIndex; i > 0; i--)
                {
                    tmpPeakValue = Convert.ToDouble(numbers[i]);
                    if (tmpPeakValue < (peakValue * ratio))
                    {
                        minIndex = i;
                        break;
                    }
                }
                // The last sample is never examined, so the right edge falls back to
                // numbers.Length, one past the last index.
                for (int i = peakIndex; i < (numbers.Length - 1); i++)
                {
                    tmpPeakValue = Convert.ToDouble(numbers[i]);
                    if (tmpPeakValue < (peakValue * ratio))
                    {
                        maxIndex = i;
                        break;
                    }
                }
            }
            else
            {
                for (int i = peakIndex; i > 0; i--)
                {
                    tmpPeakValue = Convert.ToDouble(numbers[i]);
                    if (tmpPeakValue < (peakValue / ratio))
                    {
                        minIndex = i;
                        break;
                    }
                }
                for (int i = peakIndex; i < (numbers.Length - 1); i++)
                {
                    tmpPeakValue = Convert.ToDouble(numbers[i]);
                    if (tmpPeakValue < (peakValue / ratio))
                    {
                        maxIndex = i;
                        break;
                    }
                }
            }

            // Both edges are the first failing samples, so the count includes one outside sample;
            // a peak at 5 with crossings at 3 and 8 gives 5.
            peakWidth = maxIndex - minIndex;

            return peakWidth;
        }

        /// <summary>
        /// Same edge search as FindPeakWidth, with the fixed threshold in place of a percentage of
        /// the peak.
        /// </summary>
        private static int FindPeakWidthThreshold<T>(T[] numbers, int peakIndex, T threshold)
        {
            int peakWidth;
            var minIndex = 0;
            var maxIndex = numbers.Length;

            for (int i = peakIndex; i > 0; i--)
            {
                if (Convert.ToDouble(numbers[i]) < Convert.ToDouble(threshold))
                {
                    minIndex = i;
                    break;
                }
            }
            for (int i = peakIndex; i < (numbers.Length - 1); i++)
            {
                if (Convert.ToDouble(numbers[i]) < Convert.ToDouble(threshold))
                {
                    maxIndex = i;
                    break;
                }
            }

            peakWidth = maxIndex - minIndex;

            return peakWidth;
        }

        /// <summary>
        /// Mirror of FindPeakWidth for valleys: the edges are the first samples rising above the
        /// cutoff.
        /// </summary>
        private static int FindValleyWidth<T>(T[] numbers, int peakIndex, int percentOfValley)
        {
            int peakWidth;
            var minIndex = 0;
            var maxIndex = numbers.Length;
            double peakValue = Convert.ToDouble(numbers[peakIndex]);
            double tmpPeakValue;
            double ratio = percentOfValley / 100.0;

            // For a valley at or above zero the ratio divides, so with 50 percent a valley of 4
            // ends where samples exceed 8, while a valley of -10 ends where they exceed -5.
            if (peakValue < 0)
            {
                for (int i = peakIndex; i > 0; i--)
                {
                    tmpPeakValue = Convert.ToDouble(numbers[i]);
                    if (tmpPeakValue > (peakValue * ratio))
                    {
                        minIndex = i;
                        break;
                    }
                }
                for (int i = peakIndex; i < (numbers.Length - 1); i++)
                {
                    tmpPeakValue = Convert.ToDouble(numbers[i]);
                    if (tmpPeakValue > (peakValue * ratio))
                    {
                        maxIndex = i;
                        break;
                    }
                }
            }
            else
            {
                // A percentOfValley of 0 makes the ratio zero, so the division yields infinity and
                // no edge is found.
                for (int i = peakIndex; i > 0; i--)
                {
                    tmpPeakValue = Convert.ToDouble(numbers[i]);
                    if (tmpPeakValue > (peakValue / ratio))
                    {
                        minIndex = i;
                        break;
                    }
                }
                for (int i = peakIndex; i < (numbers.Length - 1); i++)
                {
                    tmpPeakValue = Convert.ToDouble(numbers[i]);
                    if (tmpPeakValue > (peakValue / ratio))
                    {
                        maxIndex = i;
                        break;
                    }
                }
            }

            peakWidth = maxIndex - minIndex;

            return peakWidth;
        }

        /// <summary>
        /// Mirror of FindPeakWidthThreshold: the edges are the first samples above the threshold,
        /// with the same defaults of 0 and numbers.Length.
        /// </summary>
        private static int FindValleyWidthThreshold<T>(T[] numbers, int peakIndex, T threshold)
        {
            int peakWidth;
            var minIndex = 0;
            var maxIndex = numbers.Length;

            for (int i = peakIndex; i > 0; i--)
            {
                if (Convert.ToDouble(numbers[i]) > Convert.ToDouble(threshold))
                {
                    minIndex = i;
                    break;
                }
            }
            for (int i = peakIndex; i < (numbers.Length - 1); i++)
            {
                if (Convert.ToDouble(numbers[i]) > Convert.ToDouble(threshold))
                {
                    maxIndex = i;
                    break;
                }
            }

            peakWidth = maxIndex - minIndex;

            return peakWidth;
        }
    }
}
