/*
 * Shows a bool in a property grid as resource String77 for true and String76 for false, and reads
 * text back as true only when it matches String77, ignoring case.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Helper.PropertyConverters
{
    internal sealed class PropertyBoolConverter : BooleanConverter
    {
        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object value, Type? destType)
        {
            return ((bool)value!) ? Resources.String77 : Resources.String76;
        }

        public override object ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
        {
            // Any other text, including String76, becomes false.
            return string.Equals((string)value, Resources.String77, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
