/*
 * Validates a min/max pair of integer inputs against inclusive limits per field, then requires min
 * to be strictly below max when the other field parses. No commas are replaced here, and
 * int.TryParse uses the current culture with integer style, so "1.5" or "1,5" fails the range
 * check.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;

internal class IntegerMinMaxValueValidator : IMinMaxValueValidator
{
    private readonly int _maxValueMaximum;
    private readonly int _maxValueMinimum;
    private readonly int _minValueMaximum;
    private readonly int _minValueMinimum;

    public IntegerMinMaxValueValidator(int minValueMinimum, int minValueMaximum, int maxValueMinimum, int maxValueMaximum)
    {
        _minValueMinimum = minValueMinimum;
        _minValueMaximum = minValueMaximum;
        _maxValueMinimum = maxValueMinimum;
        _maxValueMaximum = maxValueMaximum;
    }

    public ValidationResult IsMinValueValid(string minValue, string maxValue)
    {
        // Text that is not a whole number, such as "abc" or "2.0", gets the same range message as
        // an out-of-range value.
        if (!int.TryParse(minValue, out var min) || min < _minValueMinimum || min > _minValueMaximum)
        {
            return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange, _minValueMinimum, _minValueMaximum));
        }

        if (!int.TryParse(maxValue, out var max))
        {
            return ValidationResult.Success;
        }

        return min >= max
            ? new ValidationResult(Properties.Resources.ValueMustBeLessThanMax)
            : ValidationResult.Success;
    }

    public ValidationResult IsMaxValueValid(string minValue, string maxValue)
    {
        if (!int.TryParse(maxValue, out var max) || max < _maxValueMinimum || max > _maxValueMaximum)
        {
            return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange, _maxValueMinimum, _maxValueMaximum));
        }

        if (!int.TryParse(minValue, out var min))
        {
            return ValidationResult.Success;
        }

        // For example, min 10 with max 10 fails, while max 11 passes.
        return max <= min
            ? new ValidationResult(Properties.Resources.ValueMustBeMoreThanMin)
            : ValidationResult.Success;
    }
}
