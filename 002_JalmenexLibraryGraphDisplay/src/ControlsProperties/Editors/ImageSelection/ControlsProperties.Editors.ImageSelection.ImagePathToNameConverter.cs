/*
 * Makes the property grid show an image value as its file name only, not its full path; any other
 * conversion falls back to the default converter.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ImageSelection;

internal class ImagePathToNameConverter : TypeConverter
{
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
    {
        return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
    }

    [return: NotNullIfNotNull("value")]
    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
    {
        if (destinationType == typeof(string) && value != null)
        {
            // The direct cast throws if the value is not ImageData.
            var imageData = (InfrastructureLayer.Adapters.ImageData)value;
            // GetFileName keeps the text after the last directory separator, so "C:\img\logo.png"
            // shows as "logo.png".
            return Path.GetFileName(imageData.ImagePath);
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }
}
