/*
 * A type converter that renders every value as the same localized EditValue resource text when the
 * target is string. All other conversions go to the base TypeConverter.
 */
using System.ComponentModel;
using System.Globalization;
using T = Jalmenex.LibraryGraphDisplay.Properties.Resources;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TypeConverters;

internal sealed class EditablePropertyTypeConverter : TypeConverter
{
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
    {
        return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
    }

    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type? destinationType)
    {
        // The value itself is ignored for string output.
        return destinationType == typeof(string)
            ? T.EditValue
            : base.ConvertTo(context, culture, value, destinationType);
    }
}
