using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

/// <summary>
/// Paints with the bound colour; anything that is not a colour gives no brush.
/// </summary>
public class ColorToSolidBrushConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is Color color ? new SolidColorBrush(color) : null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is SolidColorBrush brush ? brush.Color : Binding.DoNothing;
    }
}
