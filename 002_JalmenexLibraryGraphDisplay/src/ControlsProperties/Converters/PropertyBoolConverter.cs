using System;
using System.ComponentModel;
using System.Globalization;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters
{
    /// <summary>
    /// Shows a boolean property as the localized Yes / No and reads those words back.
    /// </summary>
    internal sealed class PropertyBoolConverter : BooleanConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool boolValue)
            {
                // Only bool to string is localized; other targets go to BooleanConverter.
                return boolValue ? Resources.Yes : Resources.No;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // Exact, case-sensitive match on the localized words; any other text falls back to
                // BooleanConverter, which reads True and False.
                if (text == Resources.Yes) return true;
                if (text == Resources.No) return false;
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
