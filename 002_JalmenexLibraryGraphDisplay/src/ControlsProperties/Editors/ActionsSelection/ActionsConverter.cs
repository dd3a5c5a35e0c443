using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ActionsSelection
{
    /// <summary>
    /// The row of an action group shows the EditValue text, whatever actions it holds.
    /// </summary>
    internal sealed class ActionsConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            => destinationType == typeof(string)
                ? Properties.Resources.EditValue
                : base.ConvertTo(context, culture, value, destinationType);
    }
}
