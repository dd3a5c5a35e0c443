/*
 * Converts floats to scientific-notation strings and strings back to floats, always with the
 * invariant culture. A private constructor and a static Instance make one shared converter. Values
 * that are not of the handled type go to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters
{
	public sealed class StringFloatConverter : TypeConverter
	{
		private static readonly TypeConverter _instance = new StringFloatConverter();

		public static TypeConverter Instance => _instance;

		private StringFloatConverter()
		{ }

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// A boxed float is formatted with up to six decimals and a signed two-digit exponent,
			// e.g. 1234.5f gives "1.2345E+03"; null throws.
			var floatValue = value as float?;
			
			return
				floatValue != null
					? ((float)floatValue).ToString("0.######E+00", CultureInfo.InvariantCulture)
					: value == null
						? throw new ArgumentNullException("value")
						: base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// A non-empty string must parse as a float, or FormatException carries the text; empty
			// strings and other types go to the base converter.
			var stringValue = value as string;

			return
				(stringValue != null) && !string.IsNullOrEmpty(stringValue)
					? float.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var floatValue)
						? floatValue
						: throw new FormatException(stringValue)
					: base.ConvertFrom(context, culture, value);
		}
	}
}
