/*
 * Type converter that shows a color code stored as a long as its red, green and blue parts in the
 * form "[R=.., G=.., B=..]". Any other destination type falls through to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Jalmenex.LibraryGraphDisplay.Converters;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ColorSelection;

internal sealed class ColorCodeToStringConverter : TypeConverter
{
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
    {
        if (destinationType == typeof(string))
        {
            return true;
        }

        return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        if (destinationType == typeof(string))
        {
            // The boxed value is cast straight to long, so a value of another type throws
            // InvalidCastException. Alpha is left out of the text.
            var color = ColorsConverter.ToDrawingColor((long)value);

            return $"[R={color.R}, G={color.G}, B={color.B}]";
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}
