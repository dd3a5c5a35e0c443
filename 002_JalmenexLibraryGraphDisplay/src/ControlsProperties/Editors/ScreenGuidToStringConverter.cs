using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors
{
	/// <summary>
	/// Gives the value's own text when a string is asked for; for any other destination type the
	/// value is handed back unchanged.
	/// </summary>
	public class ScreenGuidToStringConverter : TypeConverter
	{
		public override object? ConvertTo(
			ITypeDescriptorContext? context,
			CultureInfo? culture,
			object? value,
			Type destType)
		{
			return destType == typeof(string) ? value?.ToString() : value;
		}

		public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
		{
			// Conversion from text is not supported.
			throw new NotSupportedException();
		}
	}
}
