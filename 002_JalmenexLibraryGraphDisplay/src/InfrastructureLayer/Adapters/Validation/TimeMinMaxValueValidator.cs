/*
 * Validates a maximum given as [[h:]m:]s text by converting it to seconds and checking it against
 * inclusive limits held in seconds. The minimum is not constrained at all. Range messages render
 * both limits through the injected converter rather than as raw second counts.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation
{
    internal class TimeMinMaxValueValidator : IMinMaxValueValidator
    {
        /// <summary>
        /// Limits for the max bound, in the same seconds unit that ToSeconds produces.
        /// </summary>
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
            // Hours and minutes that are left out arrive empty and count as zero. Example: "1",
            // "05", "30" gives 3600 + 300 + 30 = 3930 seconds.
            return (hours.Length == 0 ? 0 : int.Parse(hours)) * 60 * 60 + (minutes.Length == 0 ? 0 : int.Parse(minutes)) * 60 + int.Parse(seconds);
        }

        /// <summary>
        /// Accepts every min text, including non-time text and a value later than the max.
        /// </summary>
        public ValidationResult IsMinValueValid(string minValue, string maxValue)
        {
            return ValidationResult.Success;
        }

        public ValidationResult IsMaxValueValid(string minValue, string maxValue)
        {
            // Group 1 is hours 0-23, group 2 is minutes 0-59 and group 3 is seconds 0-59, each one
            // or two digits. So "2:5:7" matches, but "24:00:00" and "1:60" do not. A null maxValue
            // makes Regex.Match throw.
            var regex = Regex.Match(input: maxValue,
                                    pattern: "^(?:(?:([01]?\\d|2[0-3]):)?([0-5]?\\d):)?([0-5]?\\d)$",
                                    options: RegexOptions.IgnoreCase | RegexOptions.Compiled |
                                             RegexOptions.Singleline)
                             .Groups
                             .Cast<Group>()
                             .ToArray();

            // The whole input must match; the hours and minutes are optional, so "1:05:30", "05:30"
            // and "30" all pass here, and int.Parse below only receives digits.
            if (!regex[0].Success)
            {
                return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange,
                                                          ToTimeFormat(_maxValueMinimum),
                                                          ToTimeFormat(_maxValueMaximum)));
            }

            var seconds = ToSeconds(regex[1].Value, regex[2].Value, regex[3].Value);

            // Example with limits 60..3600: "30" is 30 seconds and fails, "1:00:00" is 3600 and
            // passes, and "1:00:01" is 3601 and fails. Out-of-range values get the same message as
            // malformed text.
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
