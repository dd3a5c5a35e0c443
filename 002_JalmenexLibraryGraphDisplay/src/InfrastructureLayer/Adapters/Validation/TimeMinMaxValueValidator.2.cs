/*
 * Validates a time limit typed as seconds, minutes:seconds or hours:minutes:seconds. Only the max
 * field is checked: its text becomes a count of seconds, which is tested against inclusive limits.
 * The min field always passes. Error messages show the limits as time text through the supplied
 * converter.
 */
using System.Text.RegularExpressions;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using T = Jalmenex.LibraryGraphDisplay.Properties.Resources;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;

internal class TimeMinMaxValueValidator : IMinMaxValueValidator
{
    private readonly int _maxValueMaximum;
    private readonly int _maxValueMinimum;
    /// <summary>
    /// Formats the second-count limits for display in error messages.
    /// </summary>
    private readonly IValueConverter<double> _valueConverter;

    public TimeMinMaxValueValidator(int maxValueMinimum, int maxValueMaximum, IValueConverter<double> valueConverter)
    {
        _maxValueMinimum = maxValueMinimum;
        _maxValueMaximum = maxValueMaximum;
        _valueConverter = valueConverter;
    }

    public ValidationResult IsMinValueValid(string minValue, string maxValue)
    {
        return ValidationResult.Success;
    }

    public ValidationResult IsMaxValueValid(string minValue, string maxValue)
    {
        // Hours allow 0–23, and minutes and seconds allow 0–59, each with one or two digits. A
        // single number such as "90" does not match, because seconds stop at 59.
        var timeRegex = Regex.Match(maxValue, @"^(?:(?:([01]?\d|2[0-3]):)?([0-5]?\d):)?([0-5]?\d)$", RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Compiled);
        var groups = timeRegex.Groups.Cast<Group>().ToArray();
        // Input that does not match the pattern gives the range error. Optional groups that did
        // not match are left empty and count as zero.
        if (!timeRegex.Success)
        {
            return new ValidationResult(string.Format(T.ValueMustBeInRange, ToTimeFormat(_maxValueMinimum), ToTimeFormat(_maxValueMaximum)));
        }

        // Empty groups are read as zero, so int.Parse cannot throw here. For example, "1:02:03" gives
        // 3600 + 120 + 3 = 3723 seconds.
        var maxTime = ToSeconds(groups[1].Value, groups[2].Value, groups[3].Value);
        return maxTime < _maxValueMinimum || maxTime > _maxValueMaximum
            ? new ValidationResult(string.Format(T.ValueMustBeInRange, ToTimeFormat(_maxValueMinimum), ToTimeFormat(_maxValueMaximum)))
            : ValidationResult.Success;
    }

    private string ToTimeFormat(int value)
    {
        return _valueConverter.ConvertToString(value);
    }

    /// <summary>
    /// Hours and minutes may be empty when their groups did not match; seconds always have at least
    /// one digit.
    /// </summary>
    private static int ToSeconds(string hours, string minutes, string seconds)
    {
        return ((hours.Length == 0 ? 0 : int.Parse(hours)) * 60 * 60) + ((minutes.Length == 0 ? 0 : int.Parse(minutes)) * 60) + int.Parse(seconds);
    }
}
