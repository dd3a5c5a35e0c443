using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters
{
    /// <summary>
    /// Shows multiline text in the one-line grid cell, its lines joined by spaces; the text is
    /// edited in the multiline editor.
    /// </summary>
    internal sealed class MultilineTextConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is string text)
            {
                return text.Replace("\r\n", " ").Replace('\n', ' ');
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
