/*
 * Validates a trend collection by checking each trend's value variable and visibility variable
 * with the injected variable validator. A failing trend is rebuilt with the validated variables,
 * while its line color and thickness are kept. The original collection is returned if every trend
 * passed. Otherwise a new collection of the rebuilt trends is returned in the same order. Both
 * public entry points behave identically and ignore the control id.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class ValidateTrendCollectionService : IValidatePropertyService<TrendCollection>
    {
        private readonly IValidatePropertyService<IVariable> _variableValidator;

        public ValidateTrendCollectionService(
            IValidatePropertyService<IVariable> variableValidator)
        {
            _variableValidator = variableValidator;
        }

        public bool ValidateAtControlCreation(
            TrendCollection newValue, Guid controlId, out TrendCollection validValue)
        {
            return ValidateTrendCollection(newValue, out validValue);
        }

        public bool ValidateAtPropertyChanging(
            TrendCollection newValue, out TrendCollection validValue)
        {
            return ValidateTrendCollection(newValue, out validValue);
        }

        private bool ValidateTrendCollection(TrendCollection newValue, out TrendCollection validValue)
        {
            var validTrends = new List<Trend>(newValue.Trends.Count());
            var isTrendsValid = true;
            foreach (var trend in newValue.Trends)
            {
                // &= does not short-circuit, so every trend is still validated and added after an
                // earlier failure.
                isTrendsValid &= ValidateTrend(trend, out var validTrend);
                validTrends.Add(validTrend);
            }

            // Reference identity between validValue and newValue tells whether anything was
            // replaced.
            validValue = isTrendsValid ? newValue : new TrendCollection(validTrends.ToArray());
            return isTrendsValid;
        }

        private bool ValidateTrend(Trend newValue, out Trend validValue)
        {
            // The single & runs both validations so that both out variables are assigned and
            // available for the rebuilt trend.
            var isTrendValid =
                _variableValidator.ValidateAtPropertyChanging(newValue.Variable, out var validVariable) &
                _variableValidator.ValidateAtPropertyChanging(newValue.VisibilityVariable, out var validVisibilityVariable);
            if (isTrendValid)
            {
                validValue = newValue;
                return isTrendValid;
            }

            // Only the two variables are swapped for their validated versions. The line color and
            // thickness are copied unchanged.
            validValue = new Trend(
                variable: validVariable,
                lineColor: newValue.LineColor,
                lineThickness: newValue.LineThickness,
                visibilityVariable: validVisibilityVariable);
            return isTrendValid;
        }
    }
}
