/*
 * Attaches a number to any member it decorates; EnumValue.GetValue reads NumericValue from enum
 * fields.
 */
using System;

namespace Keysight.BG1000A
{
    [AttributeUsage(AttributeTargets.All)]
	internal class NumericEnumAttribute : Attribute
	{
		public double NumericValue
		{
			get;
			set;
		}
	}
}
