/*
 * Inverse bool mapping: a boxed true hides the element as Hidden, so its layout space is kept,
 * while false, null or any non-bool value makes it Visible. ConvertBack throws, so a two-way
 * binding through it fails on write-back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class BoolVisibilityReverseConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is bool val
               && val
            ? Visibility.Hidden : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
