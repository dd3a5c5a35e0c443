/*
 * Checks text entries for a min and max pair of doubles. Each bound must parse and fall inside its
 * own allowed range, and the min must stay strictly below the max. Each method fully validates its
 * own field but compares against the other field only when that field parses. Failures return a
 * ValidationResult with a localized message.
 */
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;

internal sealed class DoubleMinMaxValueValidator : IMinMaxValueValidator
{
    /// <summary>
    /// Four inclusive limits: two bound the allowed min value and two bound the allowed max value.
    /// </summary>
    private readonly double _maxValueMaximum;
    private readonly double _maxValueMinimum;
    private readonly double _minValueMaximum;
    private readonly double _minValueMinimum;

    public DoubleMinMaxValueValidator(double minValueMinimum, double minValueMaximum, double maxValueMinimum, double maxValueMaximum)
    {
        _minValueMinimum = minValueMinimum;
        _minValueMaximum = minValueMaximum;
        _maxValueMinimum = maxValueMinimum;
        _maxValueMaximum = maxValueMaximum;
    }

    public ValidationResult IsMinValueValid(string minValue, string maxValue)
    {
        // Commas become dots, so both "1,5" and "1.5" parse as 1.5 under the invariant culture.
        minValue = minValue.Replace(',', '.');
        maxValue = maxValue.Replace(',', '.');
        if (!double.TryParse(minValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var minSensorValue) || minSensorValue < _minValueMinimum || minSensorValue > _minValueMaximum)
        {
            return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange, _minValueMinimum, _minValueMaximum));
        }

        // An unparsable max is not reported here, because its own check covers it, so the min
        // passes.
        if (!double.TryParse(maxValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var maxSensorValue))
        {
            return ValidationResult.Success;
        }

        // Equal bounds fail; for example, min 5 with max 5 gives the less-than-max message.
        return minSensorValue >= maxSensorValue
            ? new ValidationResult(Properties.Resources.ValueMustBeLessThanMax)
            : ValidationResult.Success;
    }

    public ValidationResult IsMaxValueValid(string minValue, string maxValue)
    {
        minValue = minValue.Replace(',', '.');
        maxValue = maxValue.Replace(',', '.');
        if (!double.TryParse(maxValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var maxSensorValue) || maxSensorValue < _maxValueMinimum || maxSensorValue > _maxValueMaximum)
        {
            return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange, _maxValueMinimum, _maxValueMaximum));
        }

        if (!double.TryParse(minValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var minSensorValue))
        {
            return ValidationResult.Success;
        }

        return maxSensorValue <= minSensorValue
            ? new ValidationResult(Properties.Resources.ValueMustBeMoreThanMin)
            : ValidationResult.Success;
    }
}
