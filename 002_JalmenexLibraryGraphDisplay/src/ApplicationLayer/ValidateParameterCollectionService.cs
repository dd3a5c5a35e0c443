/*
 * Validates a parameter collection by running the injected variable validator on each parameter's
 * value variable and its visibility variable. Every parameter yields a repaired copy, or the
 * original if it passed, and these are gathered in order. If all parameters pass, the original
 * collection is returned as the valid value. Otherwise a new collection of the repaired parameters
 * is returned. Both public entry points do the same work, and the control id is not used.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class ValidateParameterCollectionService : IValidatePropertyService<ParameterCollection>
    {
        private readonly IValidatePropertyService<IVariable> _variableValidator;

        public ValidateParameterCollectionService(
            IValidatePropertyService<IVariable> variableValidator)
        {
            _variableValidator = variableValidator;
        }

        public bool ValidateAtControlCreation(
            ParameterCollection newValue, Guid controlId, out ParameterCollection validValue)
        {
            return ValidateParameterCollection(newValue, out validValue);
        }

        public bool ValidateAtPropertyChanging(
            ParameterCollection newValue, out ParameterCollection validValue)
        {
            return ValidateParameterCollection(newValue, out validValue);
        }

        private bool ValidateParameterCollection(ParameterCollection newValue, out ParameterCollection validValue)
        {
            // The count is used only as the initial list capacity.
            var validParameters = new List<Parameter>(newValue.Parameters.Count());
            var isParametersValid = true;
            foreach (var parameter in newValue.Parameters)
            {
                // The non-short-circuiting &= keeps validating after a failure, so every parameter
                // contributes a repaired entry and the new collection keeps the same length and
                // order.
                isParametersValid &= ValidateParameter(parameter, out var validParameter);
                validParameters.Add(validParameter);
            }

            // When everything passed, validValue is the very same instance as newValue.
            validValue = isParametersValid ? newValue : new ParameterCollection(validParameters.ToArray());
            return isParametersValid;
        }

        private bool ValidateParameter(Parameter newValue, out Parameter validValue)
        {
            // The single & evaluates both validations even if the first fails, which is required
            // because both out values are used below.
            var isParameterValid =
                _variableValidator.ValidateAtPropertyChanging(newValue.Variable, out var validVariable) &
                _variableValidator.ValidateAtPropertyChanging(newValue.Visibility, out var validVisibilityVariable);

            // If the validated value variable is empty while the parameter still has a characters
            // count, decimal places or a non-default display format, that formatting is dropped:
            // the counts are reset to default, the format becomes None and the strings are
            // replaced with a new StringGroup. This branch returns false even when both variable
            // validations passed.
            if (validVariable.IsEmpty && !(newValue.CharactersCount == null && newValue.DecimalPlaces == null && newValue.DisplayFormat == default))
            {
                validValue = new Parameter(
                    name: newValue.Name,
                    measuringUnit: newValue.MeasuringUnit,
                    charactersCount: default,
                    decimalPlaces: default,
                    variable: validVariable,
                    visibility: validVisibilityVariable,
                    displayFormat: ParameterDisplayFormat.None,
                    strings: new StringGroup());
                return false;
            }

            // Otherwise a passing parameter is kept as is. A failing one is rebuilt with all its
            // fields copied but with the validated variables substituted.
            validValue = isParameterValid
                ? newValue
                : new Parameter(
                    name: newValue.Name,
                    measuringUnit: newValue.MeasuringUnit,
                    charactersCount: newValue.CharactersCount,
                    decimalPlaces: newValue.DecimalPlaces,
                    variable: validVariable,
                    visibility: validVisibilityVariable,
                    displayFormat: newValue.DisplayFormat,
                    strings: newValue.Strings);
            return isParameterValid;
        }
    }
}
