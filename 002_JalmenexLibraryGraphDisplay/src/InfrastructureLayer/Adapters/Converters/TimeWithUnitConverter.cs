/*
 * Formats seconds as compact text with unit letters, so 3725 becomes 1h2m5s; zero parts are
 * omitted, so 3600 becomes 1h and 0 becomes an empty string.
 */
using System;
using System.Text;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal sealed class TimeWithUnitConverter : IValueConverter<double>
{
    public double ConvertFromString(string value)
    {
        throw new NotImplementedException();
    }

    public string ConvertToString(double value)
    {
        // Fractions are truncated and hours wrap at 24, the same as in the hh:mm:ss formatter.
        var totalSeconds = (int)value;

        var seconds = totalSeconds % 60;
        var totalMinutes = totalSeconds / 60;
        var minutes = totalMinutes % 60;
        var hours = totalMinutes / 60 % 24;

        var builder = new StringBuilder();

        if (hours > 0)
            builder.AppendFormat("{0}h", hours);

        if (minutes > 0)
            builder.AppendFormat("{0}m", minutes);

        if (seconds > 0)
            builder.AppendFormat("{0}s", seconds);

        return builder.ToString();
    }
}
