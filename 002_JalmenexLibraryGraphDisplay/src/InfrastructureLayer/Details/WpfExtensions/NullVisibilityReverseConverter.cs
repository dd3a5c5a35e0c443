/*
 * Reverse null check: a null value makes the element Visible, and any non-null value makes it
 * Collapsed, removing it from layout. Converting back throws NotImplementedException.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class NullVisibilityReverseConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value == null ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
