using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions;

/// <summary>
/// The row of a button's actions shows the text that opens their editor, whatever its value: the
/// actions themselves live in the control's event properties.
/// </summary>
internal sealed class ButtonActionsConverter : TypeConverter
{
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        => destinationType == typeof(string)
            ? Properties.Resources.OpenButtonActionsEditor
            : base.ConvertTo(context, culture, value, destinationType);
}
