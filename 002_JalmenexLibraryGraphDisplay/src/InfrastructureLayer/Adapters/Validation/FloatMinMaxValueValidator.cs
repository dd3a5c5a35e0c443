/*
 * Checks min and max bound texts for a float setting against per-bound inclusive limits, then
 * checks that min is strictly below max. Commas become dots before invariant-culture parsing, so
 * "2,5" and "2.5" parse to the same value.
 */
using System.Globalization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation
{
    internal sealed class FloatMinMaxValueValidator : IMinMaxValueValidator
    {
        /// <summary>
        /// Inclusive limits applied to the min bound and to the max bound, set once in the
        /// constructor.
        /// </summary>
        private readonly float _minValueMinimum;
        private readonly float _minValueMaximum;
        private readonly float _maxValueMinimum;
        private readonly float _maxValueMaximum;

        public FloatMinMaxValueValidator(float minValueMinimum,
                                         float minValueMaximum,
                                         float maxValueMinimum,
                                         float maxValueMaximum)
        {
            _minValueMinimum = minValueMinimum;
            _minValueMaximum = minValueMaximum;
            _maxValueMinimum = maxValueMinimum;
            _maxValueMaximum = maxValueMaximum;
        }

        /// <summary>
        /// Parsing to float rounds to about seven significant digits. Min "5" and max "5.0000001"
        /// both become 5f, so the ordering check fails even though the texts differ.
        /// </summary>
        public ValidationResult IsMinValueValid(string minValue, string maxValue)
        {
            // Both strings must be non-null because Replace is called on each before either is
            // parsed.
            minValue = minValue.Replace(',', '.');
            maxValue = maxValue.Replace(',', '.');

            if (!float.TryParse(minValue,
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

            // When the max text does not parse, the min passes on its limits alone; rejecting that
            // max is left to IsMaxValueValid.
            if (!float.TryParse(maxValue,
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
        /// First checks the max against its own limits, then, if the min parses, requires max &gt;
        /// min. Otherwise it returns ValueMustBeMoreThanMin.
        /// </summary>
        public ValidationResult IsMaxValueValid(string minValue, string maxValue)
        {
            minValue = minValue.Replace(',', '.');
            maxValue = maxValue.Replace(',', '.');

            if (!float.TryParse(maxValue,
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
            if (!float.TryParse(minValue,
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
