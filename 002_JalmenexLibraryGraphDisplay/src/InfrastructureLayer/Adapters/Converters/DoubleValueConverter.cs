/*
 * Parses text into a double rounded to a set number of digits, and formats doubles for display
 * with up to five fractional digits in the current culture.
 */
using System;
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal sealed class DoubleValueConverter : IValueConverter<double>
{
    private readonly int _digits;
    private readonly string _format;

    public DoubleValueConverter(int digits)
    {
        _digits = digits;
        _format = "0." + new string('#', 5);
    }

    public double ConvertFromString(string value)
    {
        // Display text may carry a comma in the current culture, and turning it into a dot lets
        // that text parse back under the invariant culture.
        value = value.Replace(',', '.');
        return Math.Round(
            double.Parse(
                value,
                NumberStyles.Any,
                CultureInfo.InvariantCulture),
                _digits);
    }

    public string ConvertToString(double value)
    {
        return value.ToString(_format, CultureInfo.CurrentCulture);
    }
}
