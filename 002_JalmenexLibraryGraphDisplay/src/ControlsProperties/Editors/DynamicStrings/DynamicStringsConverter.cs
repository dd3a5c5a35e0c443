using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

/// <summary>
/// The row of a string group shows the EditValue text; the strings are edited in the drop-down.
/// </summary>
internal sealed class DynamicStringsConverter : TypeConverter
{
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        => destinationType == typeof(string)
            ? Properties.Resources.EditValue
            : base.ConvertTo(context, culture, value, destinationType);
}
