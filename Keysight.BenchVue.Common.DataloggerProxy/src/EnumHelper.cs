using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Keysight.BenchVue.Common.DataloggerProxy
{
    /// <summary>
    /// Maps enum members to and from the SCPI token in their Description attribute.
    /// </summary>
    internal static class EnumHelper
    {
        /// <summary>
        /// The member's Description, or its name when it has none.
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            var description = field == null ? null : field.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>().FirstOrDefault();
            return description == null ? value.ToString() : description.Description;
        }

        /// <summary>
        /// The first member whose Description equals the text, ignoring case and surrounding
        /// quotes and spaces; null when none does.
        /// </summary>
        public static object GetValueFromEnumDescription(Type enumType, string description)
        {
            string text = description.Trim().Trim('"').Trim();
            return Enum.GetValues(enumType).Cast<Enum>().FirstOrDefault(v => string.Equals(v.GetEnumDescription(), text, StringComparison.OrdinalIgnoreCase));
        }
    }
}
