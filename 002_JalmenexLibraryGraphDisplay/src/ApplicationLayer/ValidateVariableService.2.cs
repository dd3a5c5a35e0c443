/*
 * Checks a variable against the variable selector by id and returns the selector's copy when its
 * type still matches.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class ValidateVariableService : IValidatePropertyService<IVariable>
    {
        private readonly IVariableSelector _variableSelector;

        public ValidateVariableService(IVariableSelector variableSelector)
        {
            _variableSelector = variableSelector;
        }

        public bool ValidateAtControlCreation(IVariable newValue, Guid controlId, out IVariable validValue) =>
            ValidateVariable(newValue, out validValue);

        public bool ValidateAtPropertyChanging(IVariable newValue, out IVariable validValue) =>
            ValidateVariable(newValue, out validValue);

        private bool ValidateVariable(IVariable variable, out IVariable validVariable)
        {
            // Every failing path leaves the output as the empty variable.
            validVariable = EmptyVariable.Instance;

            // A null variable fails and an empty variable passes, and both produce the empty
            // variable.
            if (variable is null) return false;
            if (variable.IsEmpty) return true;

            var selectedVariable = _variableSelector.GetVariableById(variable.Id);

            if (selectedVariable.IsEmpty || IsDifferentVariablesType(variable, selectedVariable)) return false;

            validVariable = selectedVariable;

            // A found variable of the same type is always returned, but the result is false if its
            // name differs. Callers therefore take the renamed variable and still see that
            // something changed.
            return IsSameVariable(variable, selectedVariable);
        }

        private static bool IsSameVariable(IVariable variable1, IVariable variable2) =>
            variable1.Id == variable2.Id && variable1.Name == variable2.Name && variable1.Type == variable2.Type;

        private static bool IsDifferentVariablesType(IVariable variable1, IVariable variable2) =>
            variable1.Type != variable2.Type;
    }
}
