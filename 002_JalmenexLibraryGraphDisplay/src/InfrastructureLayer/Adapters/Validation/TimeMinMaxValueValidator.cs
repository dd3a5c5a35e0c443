using System.Linq;
using System.Text.RegularExpressions;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation
{
    /// <summary>
    /// Only the max field is checked, as a time of day written as h:m:s. Limits are in seconds, and
    /// the converter turns them back into text for the message.
    /// </summary>
    internal class TimeMinMaxValueValidator : IMinMaxValueValidator
    {
        private readonly int _maxValueMinimum;
        private readonly int _maxValueMaximum;
        private readonly IValueConverter<double> _valueConverter;

        public TimeMinMaxValueValidator(int maxValueMinimum,
                                         int maxValueMaximum,
                                         IValueConverter<double> valueConverter)
        {
            _maxValueMinimum = maxValueMinimum;
            _maxValueMaximum = maxValueMaximum;
            _valueConverter = valueConverter;
        }

        private static int ToSeconds(string hours, string minutes, string seconds)
        {
            // Example: "1", "05", "30" gives 3600 + 300 + 30 = 3930 seconds.
            return int.Parse(hours) * 60 * 60 + int.Parse(minutes) * 60 + int.Parse(seconds);
        }

        /// <summary>
        /// Min is never restricted for time values.
        /// </summary>
        public ValidationResult IsMinValueValid(string minValue, string maxValue)
        {
            return ValidationResult.Success;
        }

        public ValidationResult IsMaxValueValid(string minValue, string maxValue)
        {
            // The hours group takes 0-23 and the minutes and seconds groups take 0-59, one or two
            // digits each.
            var regex = Regex.Match(input: maxValue,
                                    pattern: "^(?:(?:([01]?\\d|2[0-3]):)?([0-5]?\\d):)?([0-5]?\\d)$",
                                    options: RegexOptions.IgnoreCase | RegexOptions.Compiled |
                                             RegexOptions.Singleline)
                             .Groups
                             .Cast<Group>()
                             .ToArray();

            // Every group, including the optional hours and minutes, must have matched. So
            // "1:05:30" passes while "05:30" and "30" get the range message, and int.Parse below
            // always receives digits.
            if (regex.Any(item => !item.Success))
            {
                return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange,
                                                          ToTimeFormat(_maxValueMinimum),
                                                          ToTimeFormat(_maxValueMaximum)));
            }

            var seconds = ToSeconds(regex[1].Value, regex[2].Value, regex[3].Value);

            // Example: with limits 60..3600, "0:00:30" gives 30 and fails.
            if (seconds < _maxValueMinimum || seconds > _maxValueMaximum)
            {
                return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange,
                                                          ToTimeFormat(_maxValueMinimum),
                                                          ToTimeFormat(_maxValueMaximum)));
            }
            return ValidationResult.Success;
        }

        private string ToTimeFormat(int value)
        {
            return _valueConverter.ConvertToString(value);
        }
    }
}
