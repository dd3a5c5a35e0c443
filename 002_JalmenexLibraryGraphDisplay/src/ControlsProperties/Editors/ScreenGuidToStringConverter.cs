using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors
{
	/// <summary>
	/// Hands the value back unchanged for any destination type, with no formatting.
	/// </summary>
	public class ScreenGuidToStringConverter : TypeConverter
	{
		public override object? ConvertTo(
			ITypeDescriptorContext? context,
			CultureInfo? culture,
			object? value,
			Type destType)
		{
			return value;
		}

		public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
		{
			// Conversion from text is not supported.
			throw new NotSupportedException();
		}
	}
}
