/*
 * Checks a pair of min and max bound texts for a double setting. Each bound must parse and lie
 * inside its own inclusive limits, and min must be strictly below max when both parse. Commas are
 * rewritten to dots before invariant-culture parsing, so either decimal separator is accepted.
 */
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation
{
    internal sealed class DoubleMinMaxValueValidator : IMinMaxValueValidator
    {
        /// <summary>
        /// Inclusive limits for the min bound and for the max bound, fixed at construction.
        /// </summary>
        private readonly double _minValueMinimum;
        private readonly double _minValueMaximum;
        private readonly double _maxValueMinimum;
        private readonly double _maxValueMaximum;

        public DoubleMinMaxValueValidator(double minValueMinimum,
                                          double minValueMaximum,
                                          double maxValueMinimum,
                                          double maxValueMaximum)
        {
            _minValueMinimum = minValueMinimum;
            _minValueMaximum = minValueMaximum;
            _maxValueMinimum = maxValueMinimum;
            _maxValueMaximum = maxValueMaximum;
        }

        /// <summary>
        /// Example with min limits 0..100: min "5,5" with max "10" passes. Min "5,5" with max "5.5"
        /// fails with ValueMustBeLessThanMax. Min "abc" or "150" fails with the range message.
        /// </summary>
        public ValidationResult IsMinValueValid(string minValue, string maxValue)
        {
            // Replace throws on null, so both arguments must be non-null, even though the max text
            // is used only for the ordering check.
            minValue = minValue.Replace(',', '.');
            maxValue = maxValue.Replace(',', '.');

            if (!double.TryParse(minValue,
                                NumberStyles.Any,
                                CultureInfo.InvariantCulture,
                                out var min)
                || min < _minValueMinimum
                || min > _minValueMaximum)
            {
                return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange,
                                                         _minValueMinimum,
                                                         _minValueMaximum));
            }
            // An unparsable max skips the ordering check, so the min is judged by its own limits
            // alone.
            if (!double.TryParse(maxValue,
                                  NumberStyles.Any,
                                  CultureInfo.InvariantCulture,
                                  out var max))
                return ValidationResult.Success;
            if (min < max)
                return ValidationResult.Success;

            return new ValidationResult(Properties.Resources
                                                   .ValueMustBeLessThanMax);
        }

        /// <summary>
        /// Works like IsMinValueValid with the roles swapped. Because the comparison is strict,
        /// equal bounds fail on both sides.
        /// </summary>
        public ValidationResult IsMaxValueValid(string minValue, string maxValue)
        {
            minValue = minValue.Replace(',', '.');
            maxValue = maxValue.Replace(',', '.');

            if (!double.TryParse(maxValue,
                                 NumberStyles.Any,
                                 CultureInfo.InvariantCulture,
                                 out var max)
                || max < _maxValueMinimum
                || max > _maxValueMaximum)
            {
                return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange,
                                                         _maxValueMinimum,
                                                         _maxValueMaximum));
            }
            if (!double.TryParse(minValue,
                                 NumberStyles.Any,
                                 CultureInfo.InvariantCulture,
                                 out var min))
                return ValidationResult.Success;
            if (max > min)
                return ValidationResult.Success;

            return new ValidationResult(Properties.Resources.ValueMustBeMoreThanMin);
        }
    }
}
