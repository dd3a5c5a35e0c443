/*
 * Parses and formats times of day as seconds, reading s, m:s or h:m:s text and writing hh:mm:ss.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal sealed class TimeValueConverter : IValueConverter<double>
{
    public double ConvertFromString(string value)
    {
        // Hours (0–23) and minutes are optional, so "1:02:05" gives 3725 and "7" gives 7. Input
        // that doesn't match leaves every group empty, so parsing the seconds throws
        // FormatException.
        var groups = Regex.Match(value,
                @"^(?:(?:([01]?\d|2[0-3]):)?([0-5]?\d):)?([0-5]?\d)$",
                RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline)
            .Groups.Cast<Group>()
            .ToArray();

        var hours = groups[1].Value;
        var minutes = groups[2].Value;
        var seconds = groups[3].Value;

        return ToSeconds(hours, minutes, seconds);
    }

    private static int ToSeconds(string hours, string minutes, string seconds)
    {
        return ParsePart(hours) * 60 * 60 + ParsePart(minutes) * 60 + int.Parse(seconds);
    }

    private static int ParsePart(string part)
    {
        return string.IsNullOrEmpty(part) ? 0 : int.Parse(part);
    }

    public string ConvertToString(double value)
    {
        // Fractions are truncated and hours wrap at 24, so 90061.7 gives 01:01:01.
        var totalSeconds = (int)value;

        var seconds = totalSeconds % 60;
        var totalMinutes = totalSeconds / 60;
        var minutes = totalMinutes % 60;
        var hours = totalMinutes / 60 % 24;

        return $"{hours:d2}:{minutes:d2}:{seconds:d2}";
    }
}
