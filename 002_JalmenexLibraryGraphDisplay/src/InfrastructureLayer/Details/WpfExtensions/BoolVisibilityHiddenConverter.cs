/*
 * Maps a bound value to Visibility: only a boxed true gives Visible. False, null or any non-bool
 * value gives Hidden, which keeps the element's layout space. Converting back is unsupported and
 * throws.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class BoolVisibilityHiddenConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is bool val
               && val ? Visibility.Visible : Visibility.Hidden;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
