using System;
using System.Globalization;
using Keysight.BenchVue.Common.TypeSystem.DAQ;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    /// <summary>
    /// Conversions and function groupings shared by the DAQ settings classes.
    /// </summary>
    internal static class DAQUtility
    {
        /// <summary>
        /// True for "1", "ON", "TRUE" or any non-zero number, ignoring case and spaces.
        /// </summary>
        public static bool GetBoolState(string value)
        {
            string text = value.Trim().Trim('"').ToUpperInvariant();
            double number;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number != 0;
            }
            return text == "ON" || text == "TRUE";
        }

        /// <summary>
        /// The SCPI boolean, "1" or "0".
        /// </summary>
        public static string GetBoolState(bool value)
        {
            return value ? "1" : "0";
        }

        /// <summary>
        /// The other channel of a four-wire pair: channel n of the upper half of a module pairs with
        /// channel n - maxChannel / 2. Called for the upper channel (fromLowerChannel false) it
        /// gives the lower one, called for the lower channel (true) the upper one; -1 otherwise.
        /// Channel ids are slot * 100 + n, on the 34980A slot * 1000 + n.
        /// </summary>
        public static int GetCoupledChannelId(bool is34980, string moduleName, int maxChannel, int channelId, bool fromLowerChannel)
        {
            int slotBase = is34980 ? 1000 : 100;
            int n = channelId % slotBase;
            int half = maxChannel / 2;
            if (half == 0 || n < 1 || n > 2 * half)
            {
                return -1;
            }
            if (fromLowerChannel)
            {
                return n <= half ? channelId + half : -1;
            }
            return n > half ? channelId - half : -1;
        }

        public static bool IsDigitalFunction(enumMeasurementType type)
        {
            switch (type)
            {
                case enumMeasurementType.eRead8Bit:
                case enumMeasurementType.eWrite8Bit:
                case enumMeasurementType.eDACWriteVolt:
                case enumMeasurementType.eDACWriteCurr:
                case enumMeasurementType.eDACReadVolt:
                case enumMeasurementType.eDACReadCurr:
                case enumMeasurementType.eTotalize:
                case enumMeasurementType.eTotalizeReset:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsTempFunction(enumMeasurementType type)
        {
            switch (type)
            {
                case enumMeasurementType.eTemp:
                case enumMeasurementType.eTempTherm:
                case enumMeasurementType.eTemp4WTherm:
                case enumMeasurementType.eTemp2WRTD:
                case enumMeasurementType.eTemp4WRTD:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The 32 bits of value as '0' and '1', bit 0 first, so a bit number indexes the array.
        /// </summary>
        public static char[] Decimal2Binary(int value)
        {
            var bits = new char[32];
            for (int i = 0; i < bits.Length; i++)
            {
                bits[i] = ((value >> i) & 1) == 1 ? '1' : '0';
            }
            return bits;
        }
    }
}
