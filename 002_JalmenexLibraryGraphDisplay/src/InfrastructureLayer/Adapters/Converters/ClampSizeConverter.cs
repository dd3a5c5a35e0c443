using System;
using System.Globalization;
using System.Windows.Data;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

/// <summary>
/// Keeps a bound size within the limit given as the converter parameter.
/// </summary>
internal sealed class ClampSizeConverter : System.Windows.Data.IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null value converts to 0. The parsing uses the invariant culture, so "200.5" works in
        // every UI culture. Example: value 300, parameter "200" gives 200; with no parameter, 300
        // passes through unchanged.
        double size = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        return parameter == null ? size : Math.Min(size, System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture));
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // One-way only: DoNothing leaves the source untouched.
        return Binding.DoNothing;
    }
}
