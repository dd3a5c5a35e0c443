/*
 * Converts between a clock string and a number of seconds.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal sealed class TimeValueConverter : IValueConverter<double>
{
    public double ConvertFromString(string value)
    {
        // Accepts s, m:s or h:m:s, with hours 0–23 and minutes and seconds 0–59; "1:02:03" gives
        // the groups "1", "02" and "03".
        var matchGroupValues = Regex.Match(value,
                @"^(?:(?:([01]?\d|2[0-3]):)?([0-5]?\d):)?([0-5]?\d)$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline).Groups
            .Cast<Group>()
            .ToArray();

        // Missing hours or minutes count as zero: "1:02:03" becomes 3600 + 120 + 3 = 3723. A
        // string that doesn't match leaves the seconds group empty, so int.Parse throws
        // FormatException.
        return ToSeconds(matchGroupValues[1].Value, matchGroupValues[2].Value, matchGroupValues[3].Value);
    }

    private static int ToSeconds(string hours, string minutes, string seconds)
    {
        return ParseOrZero(hours) * 60 * 60 + ParseOrZero(minutes) * 60 + int.Parse(seconds);
    }

    private static int ParseOrZero(string value)
    {
        return string.IsNullOrEmpty(value) ? 0 : int.Parse(value);
    }

    public string ConvertToString(double value)
    {
        var totalSeconds = (int)value;

        var seconds = totalSeconds % 60;
        var totalMinutes = totalSeconds / 60;
        var minutes = totalMinutes % 60;
        // Fractions are truncated and hours wrap at 24: 90061.5 seconds prints as 01:01:01, not
        // 25:01:01.
        var hours = (totalMinutes / 60) % 24;

        return string.Format($"{hours:d2}:{minutes:d2}:{seconds:d2}");
    }
}
