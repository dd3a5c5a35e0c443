/*
 * Validates min and max bound texts for an integer setting. Each must parse as int and lie within
 * its own inclusive limits, and min must be strictly below max when both parse.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation
{
    internal class IntegerMinMaxValueValidator : IMinMaxValueValidator
    {
        private readonly int _minValueMinimum;
        private readonly int _minValueMaximum;
        private readonly int _maxValueMinimum;
        private readonly int _maxValueMaximum;

        public IntegerMinMaxValueValidator(int minValueMinimum,
                                            int minValueMaximum,
                                            int maxValueMinimum,
                                            int maxValueMaximum)
        {
            _minValueMinimum = minValueMinimum;
            _minValueMaximum = minValueMaximum;
            _maxValueMinimum = maxValueMinimum;
            _maxValueMaximum = maxValueMaximum;
        }

        /// <summary>
        /// int.TryParse here uses the current culture with no comma rewriting, so "5.0", "5,5" and
        /// numbers beyond int's range get the range message. With min limits 0..10, "3" with max
        /// "3" fails the ordering check, and "3" with max "x" passes.
        /// </summary>
        public ValidationResult IsMinValueValid(string minValue, string maxValue)
        {
            if (!int.TryParse(minValue, out var min)
                || min < _minValueMinimum
                || min > _minValueMaximum)
            {
                return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange,
                                                          _minValueMinimum,
                                                          _minValueMaximum));
            }
            // An unparsable max leaves the min judged only by its limits.
            if (!int.TryParse(maxValue, out var max))
                return ValidationResult.Success;
            if (min < max)
                return ValidationResult.Success;

            return new ValidationResult(Properties.Resources
                                                   .ValueMustBeLessThanMax);
        }

        /// <summary>
        /// Same steps with the roles swapped: the range error comes first, then
        /// ValueMustBeMoreThanMin when max is not above a parsable min.
        /// </summary>
        public ValidationResult IsMaxValueValid(string minValue, string maxValue)
        {
            if (!int.TryParse(maxValue, out var max)
                || max < _maxValueMinimum
                || max > _maxValueMaximum)
            {
                return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange,
                                                          _maxValueMinimum,
                                                          _maxValueMaximum));
            }
            if (!int.TryParse(minValue, out var min))
                return ValidationResult.Success;
            if (max > min)
                return ValidationResult.Success;

            return new ValidationResult(Properties.Resources.ValueMustBeMoreThanMin);
        }
    }
}
