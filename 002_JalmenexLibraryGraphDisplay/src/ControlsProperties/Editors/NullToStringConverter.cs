/*
 * Shows a value as its own text in the property grid, or the Absent resource string when the value
 * or its text is null. Converting back always throws NotSupportedException.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors
{
	public class NullToStringConverter : TypeConverter
	{
		public override object? ConvertTo(
			ITypeDescriptorContext? context,
			CultureInfo? culture,
			object? value,
			Type destType)
		{
			var result = value?.ToString();

			return result ?? Resources.Absent;
		}

		public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
		{
			throw new NotSupportedException();
		}
	}
}
