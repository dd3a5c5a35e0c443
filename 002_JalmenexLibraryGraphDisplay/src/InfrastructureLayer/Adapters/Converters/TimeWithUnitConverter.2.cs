/*
 * Formats seconds as a compact duration and cannot parse one back.
 */
using System;
using System.Text;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal sealed class TimeWithUnitConverter : IValueConverter<double>
{
    public double ConvertFromString(string value)
    {
        throw new NotSupportedException();
    }

    public string ConvertToString(double value)
    {
        var totalSeconds = (int)value;

        var seconds = totalSeconds % 60;
        var totalMinutes = totalSeconds / 60;
        var minutes = totalMinutes % 60;
        var hours = (totalMinutes / 60) % 24;

        var stringBuilder = new StringBuilder();

        // Zero parts are left out, so 3605 gives "1h5s" and 0 gives an empty string; hours wrap at
        // 24 as in TimeValueConverter.
        if (hours > 0)
            stringBuilder.AppendFormat("{0}h", hours);

        if (minutes > 0)
            stringBuilder.AppendFormat("{0}m", minutes);

        if (seconds > 0)
            stringBuilder.AppendFormat("{0}s", seconds);

        return stringBuilder.ToString();
    }
}
