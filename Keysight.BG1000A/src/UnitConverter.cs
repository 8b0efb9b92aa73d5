/*
 * Converts between linear voltage ratios and decibel or percent forms, using 20·log10 for voltage
 * ratios and 10·log10 for power ratios.
 */
using System;

namespace Keysight.BG1000A
{
    internal static class UnitConverter
    {
        internal static double ToVrms(double db)
        {
            return Math.Pow(10, db / 20);
        }

        internal static double ConvertTodB(double data)
        {
            return 20 * Math.Log10(data);
        }

        internal static double ConvertToPowerdB(double data)
        {
            return 10 * Math.Log10(data);
        }

        internal static double ToPercent(double vrms)
        {
            return vrms * 100;
        }

        internal static double Todbv(double vrms)
        {
            return 20 * Math.Log10(vrms);
        }

        /// <summary>
        /// Divides by sqrt(0.6), about 0.7746 V, so 0.7746 Vrms maps to 0 dBu; Abs lets a negative
        /// input still yield a value.
        /// </summary>
        internal static double TodBu(double vrms)
        {
            return 20 * Math.Log10(Math.Abs(vrms / Math.Sqrt(0.6)));
        }
    }

}
