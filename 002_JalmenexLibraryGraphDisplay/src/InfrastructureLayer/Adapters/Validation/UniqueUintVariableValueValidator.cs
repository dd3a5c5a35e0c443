/*
 * Checks that text parses as a uint and that the injected provider does not report the value as
 * already taken in the color group. The provider is required.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation
{
    internal sealed class UniqueUintVariableValueValidator
    {
        private readonly IColorGroupValuesProvider _groupValues;

        public UniqueUintVariableValueValidator(IColorGroupValuesProvider groupValues)
        {
            _groupValues = groupValues ?? throw new ArgumentNullException(nameof(groupValues));
        }

        public ValidationResult Validate(string value, uint selfLastValidValue)
        {
            // uint.TryParse rejects negatives, decimals and values above uint.MaxValue. All of
            // these get the 0 to uint.MaxValue range message before the provider is consulted.
            if (!uint.TryParse(value,
                                out var variableValue))
                return new ValidationResult(string.Format(Properties.Resources.ValueMustBeInRange,
                                                             0u,
                                                             uint.MaxValue));
            // The entry's own last valid value is passed to IsValueTaken together with the
            // candidate.
            return _groupValues.IsValueTaken(variableValue, selfLastValidValue)
                    ? new ValidationResult(
                        Properties.Resources.NotUniqueVariableValueForDynamicStringError)
                    : ValidationResult.Success;
        }
    }
}
