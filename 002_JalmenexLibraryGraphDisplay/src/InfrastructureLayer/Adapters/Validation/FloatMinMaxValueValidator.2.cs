/*
 * Validates a min/max pair of float inputs. The field under check must parse and sit within its
 * inclusive limits. It must then be strictly on the correct side of the other field, if that field
 * parses. The two methods mirror each other with the roles swapped and return localized messages
 * on failure.
 */
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;

internal sealed class FloatMinMaxValueValidator : IMinMaxValueValidator
{
    private readonly float _maxValueMaximum;
    private readonly float _maxValueMinimum;
    private readonly float _minValueMaximum;
    private readonly float _minValueMinimum;

    public FloatMinMaxValueValidator(float minValueMinimum, float minValueMaximum, float maxValueMinimum, float maxValueMaximum)
    {
        _minValueMinimum = minValueMinimum;
        _minValueMaximum = minValueMaximum;
        _maxValueMinimum = maxValueMinimum;
        _maxValueMaximum = maxValueMaximum;
    }

    public ValidationResult IsMinValueValid(string minValue, string maxValue)
    {
        // Decimal commas are turned into dots before invariant-culture parsing, so "2,5" is read
        // as 2.5.
        minValue = minValue.Replace(',', '.');
        maxValue = maxValue.Replace(',', '.');
        // A parse failure and an out-of-range value share one message, which shows the allowed
        // range for the min.
        if (!float.TryParse(minValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var minSensorValue) || minSensorValue < _minValueMinimum || minSensorValue > _minValueMaximum)
        {
            return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange, _minValueMinimum, _minValueMaximum));
        }

        if (!float.TryParse(maxValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var maxSensorValue))
        {
            return ValidationResult.Success;
        }

        return minSensorValue >= maxSensorValue
            ? new ValidationResult(Properties.Resources.ValueMustBeLessThanMax)
            : ValidationResult.Success;
    }

    public ValidationResult IsMaxValueValid(string minValue, string maxValue)
    {
        minValue = minValue.Replace(',', '.');
        maxValue = maxValue.Replace(',', '.');
        if (!float.TryParse(maxValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var maxSensorValue) || maxSensorValue < _maxValueMinimum || maxSensorValue > _maxValueMaximum)
        {
            return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange, _maxValueMinimum, _maxValueMaximum));
        }

        // If the min text does not parse, the max is accepted on its own, and the min field
        // reports its own error.
        if (!float.TryParse(minValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var minSensorValue))
        {
            return ValidationResult.Success;
        }

        // Equal values fail; max 3 with min 3 gives the more-than-min message.
        return maxSensorValue <= minSensorValue
            ? new ValidationResult(Properties.Resources.ValueMustBeMoreThanMin)
            : ValidationResult.Success;
    }
}
