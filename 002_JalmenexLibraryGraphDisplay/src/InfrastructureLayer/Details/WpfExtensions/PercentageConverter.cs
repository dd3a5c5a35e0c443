/*
 * Formats a fraction as a whole percentage and parses it back: 0.25 becomes "25%", and "25%"
 * becomes 0.25f. Null, empty or unconvertible input shows as "100%", and text that fails to parse
 * converts back to 0.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class PercentageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || value.Equals(""))
            return "100%";

        try
        {
            var number = System.Convert.ToSingle(value) * 100;
            return $"{number:F0}%";
        }
        catch (Exception)
        {
            return "100%";
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Parses with the current thread culture, not the culture argument, after trimming every
        // trailing percent sign.
        if (float.TryParse(value.ToString().TrimEnd('%'), out var number))
        {
            return number / 100;
        }
        return 0f;
    }
}
