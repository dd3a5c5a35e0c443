/*
 * Maps a WPF HorizontalAlignment to the matching TextAlignment for one-way bindings. Left, Center
 * and Right map by name, Stretch and unknown values throw, and any input that is not an alignment,
 * null included, falls back to Left.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal class HorizontalToTextAlignmentConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is HorizontalAlignment)
        {
            var alignment = (HorizontalAlignment)value;
            switch (alignment)
            {
                case HorizontalAlignment.Left:
                    return TextAlignment.Left;
                case HorizontalAlignment.Center:
                    return TextAlignment.Center;
                case HorizontalAlignment.Right:
                    return TextAlignment.Right;
                // Stretch has no TextAlignment counterpart in this mapping, so it is rejected
                // instead of mapped.
                case HorizontalAlignment.Stretch:
                    throw new NotSupportedException();
                default:
                    throw new NotSupportedException();
            }
        }
        return TextAlignment.Left;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Conversion back is not supported.
        throw new NotSupportedException();
    }
}
