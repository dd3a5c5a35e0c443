/*
 * Turns two bound doubles, a dash length and a gap length, into a two-element DoubleCollection for
 * a dash pattern; for example, 4 and 2 give {4, 2}.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal sealed class StrokeDashConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Any input that is not a double leaves the target property unchanged.
        if (values[0] is double dashLength && values[1] is double emptySpaceLength)
            return new DoubleCollection {dashLength, emptySpaceLength};
        return Binding.DoNothing;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
