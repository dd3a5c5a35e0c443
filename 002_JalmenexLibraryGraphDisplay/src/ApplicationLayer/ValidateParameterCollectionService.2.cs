/*
 * Validates each parameter in a parameter collection by passing its variable and its visibility
 * variable through the injected variable validator, and builds a repaired collection when any
 * check fails. Both public entry points run the same code and do not use the control id. When
 * every parameter passes, the caller gets back the same collection instance.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class ValidateParameterCollectionService : IValidatePropertyService<ParameterCollection>
    {
        private readonly IValidatePropertyService<IVariable> _variableValidator;

        public ValidateParameterCollectionService(IValidatePropertyService<IVariable> variableValidator)
        {
            _variableValidator = variableValidator;
        }

        public bool ValidateAtControlCreation(ParameterCollection newValue, Guid controlId, out ParameterCollection validValue) =>
            ValidateParameterCollection(newValue, out validValue);

        public bool ValidateAtPropertyChanging(ParameterCollection newValue, out ParameterCollection validValue) =>
            ValidateParameterCollection(newValue, out validValue);

        private bool ValidateParameterCollection(ParameterCollection newValue, out ParameterCollection validValue)
        {
            var processedParameters = new List<Parameter>(newValue.Parameters.Count());
            var isValid = true;

            foreach (var parameter in newValue.Parameters)
            {
                // The &= operator does not short-circuit, so every parameter is still validated
                // and repaired after an earlier one fails.
                isValid &= ValidateParameter(parameter, out var validParameter);
                processedParameters.Add(validParameter);
            }

            // A new collection is built only on failure, and it keeps the input order, with
            // repaired parameters next to unchanged ones.
            validValue = isValid ? newValue : new ParameterCollection(processedParameters.ToArray());
            return isValid;
        }

        private bool ValidateParameter(Parameter newValue, out Parameter validValue)
        {
            var isVariableValid = _variableValidator.ValidateAtPropertyChanging(newValue.Variable, out var validVariable);
            var isVisibilityValid = _variableValidator.ValidateAtPropertyChanging(newValue.Visibility, out var validVisibility);

            // A parameter whose validated variable is empty cannot keep formatting, whether the
            // variable was empty from the start or was replaced by an empty one. Character count
            // and decimal places become null, the format becomes None and the strings become an
            // empty group. The result is false even when the variable itself passed.
            if (validVariable.IsEmpty && (newValue.CharactersCount is not null || newValue.DecimalPlaces is not null || newValue.DisplayFormat != ParameterDisplayFormat.None))
            {
                validValue = new Parameter(newValue.Name, newValue.MeasuringUnit, null, null, validVariable, validVisibility, ParameterDisplayFormat.None, new StringGroup());
                return false;
            }

            validValue = isVariableValid && isVisibilityValid ? newValue : new Parameter(newValue.Name, newValue.MeasuringUnit, newValue.CharactersCount, newValue.DecimalPlaces, validVariable, validVisibility, newValue.DisplayFormat, newValue.Strings);

            return isVariableValid && isVisibilityValid;
        }
    }
}
