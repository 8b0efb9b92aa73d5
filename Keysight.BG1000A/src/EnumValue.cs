/*
 * Looks up the number attached to an enum member by reflection: it scans the enum's public static
 * fields for one whose name matches the member's text, ignoring case, and reads its
 * NumericEnumAttribute.
 */
using System;
using System.Reflection;

namespace Keysight.BG1000A
{
    internal static class EnumValue
    {
		internal static double GetValue<T>(T enumName, bool isValue2)
		{
			Type type = typeof(T);

			// This stays 0 when no field matches, or when the matching field has no
			// NumericEnumAttribute.
			double value = 0;
			FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
			foreach (FieldInfo field in fields)
			{
				if (field.Name.Equals(enumName.ToString(), StringComparison.InvariantCultureIgnoreCase))
				{
					NumericEnumAttribute[] attributes = field.GetCustomAttributes(typeof(NumericEnumAttribute), true) as NumericEnumAttribute[];
					if (attributes != null && attributes.Length > 0)
					{
						for (int i = 0; i < attributes.Length; i++)
						{
							// If a field has several attributes, the last one read wins.
							value = attributes[i].NumericValue;
						}
					}
				}
			}

			return value;
		}
    }
}
