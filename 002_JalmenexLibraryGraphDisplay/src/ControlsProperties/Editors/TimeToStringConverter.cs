/*
 * Shows an int property as time text through TimeValueConverter when a string is requested. Every
 * other destination type goes to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors
{
	internal sealed class TimeToStringConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) =>
			destinationType == typeof(string) || base.CanConvertTo(context, destinationType)!;

		public override object? ConvertTo(
			ITypeDescriptorContext? context,
			CultureInfo? culture,
			object? value,
			Type? destinationType)
		{
			if (destinationType != typeof(string))
			{
				return base.ConvertTo(context, culture, value, destinationType);
			}

			var converter = new TimeValueConverter();

			// The value must be a boxed int: null or any other type throws on unboxing.
			return converter.ConvertToString((int) value!);
		}
	}
}
