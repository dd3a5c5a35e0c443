/*
 * Validates each trend in a trend collection by passing its variable and its visibility variable
 * through the injected variable validator, and rebuilds only the trends whose variables came back
 * different. Creation-time and change-time validation run the same code and do not use the control
 * id.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class ValidateTrendCollectionService : IValidatePropertyService<TrendCollection>
    {
        private readonly IValidatePropertyService<IVariable> _variableValidator;

        public ValidateTrendCollectionService(IValidatePropertyService<IVariable> variableValidator)
        {
            _variableValidator = variableValidator;
        }

        public bool ValidateAtControlCreation(TrendCollection newValue, Guid controlId, out TrendCollection validValue) =>
            ValidateTrendCollection(newValue, out validValue);

        public bool ValidateAtPropertyChanging(TrendCollection newValue, out TrendCollection validValue) =>
            ValidateTrendCollection(newValue, out validValue);

        private bool ValidateTrendCollection(TrendCollection newValue, out TrendCollection validValue)
        {
            var processedTrends = new List<Trend>(newValue.Trends.Count());
            var isValid = true;

            foreach (var trend in newValue.Trends)
            {
                // The &= operator keeps the loop running after a failure, so every trend is
                // checked and the repaired list has the same length and order as the input.
                isValid &= ValidateTrend(trend, out var validTrend);
                processedTrends.Add(validTrend);
            }

            // On success the caller gets its own collection instance back, and on failure it gets
            // a new one.
            validValue = isValid ? newValue : new TrendCollection(processedTrends.ToArray());
            return isValid;
        }

        private bool ValidateTrend(Trend newValue, out Trend validValue)
        {
            var isVariableValid = _variableValidator.ValidateAtPropertyChanging(newValue.Variable, out var validVariable);
            var isVisibilityVariableValid = _variableValidator.ValidateAtPropertyChanging(newValue.VisibilityVariable, out var validVisibilityVariable);

            // A failed trend keeps its line color and thickness and takes both variables from the
            // validator's output, whether they passed or not.
            validValue = isVariableValid && isVisibilityVariableValid ? newValue : new Trend(validVariable, newValue.LineColor, newValue.LineThickness, validVisibilityVariable);
            return isVariableValid && isVisibilityVariableValid;
        }
    }
}
