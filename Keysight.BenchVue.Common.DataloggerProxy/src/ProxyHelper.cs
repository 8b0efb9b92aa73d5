using System;
using System.Linq;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    /// <summary>
    /// Parsing of instrument replies.
    /// </summary>
    internal static class ProxyHelper
    {
        /// <summary>
        /// The channel ids of a channel-list reply such as "(@101,102)", also with a block header
        /// ("#16(@101)"); "(@)" gives an empty array.
        /// </summary>
        public static string[] ArrayFromResponse(string response)
        {
            string list = RemoveHashElement(response.Trim().Trim('"')).Replace("(@", "").Replace(")", "");
            return list.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        /// <summary>
        /// Removes an IEEE 488.2 block header ("#" digit count, length) from the start of a reply.
        /// </summary>
        public static string RemoveHashElement(string response)
        {
            if (response.Length < 2 || response[0] != '#' || !char.IsDigit(response[1]))
            {
                return response;
            }
            return response.Substring(Math.Min(response.Length, 2 + (response[1] - '0')));
        }
    }
}
