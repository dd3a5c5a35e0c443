/*
 * Does the same text round trip as the double converter, except that input is parsed as a float,
 * so it keeps only single precision before it is widened to double and rounded.
 */
using System;
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal sealed class FloatValueConverter : IValueConverter<double>
{
    private readonly int _digits;
    private readonly string _format;
    public FloatValueConverter(int digits)
    {
        _digits = digits;
        _format = "0." + new string('#', 5);
    }

    public double ConvertFromString(string value)
    {
        value = value.Replace(',', '.');
        // Rounding hides the widening noise: "0.1" parses to about 0.10000000149 as a double, and
        // with 3 digits it rounds back to 0.1.
        return Math.Round(
            float.Parse(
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
