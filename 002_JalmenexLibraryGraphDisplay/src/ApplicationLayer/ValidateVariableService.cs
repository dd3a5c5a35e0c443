/*
 * Validates a variable reference against the variables available from the variable selector. A
 * null variable fails and yields the empty variable. An empty variable passes unchanged. Otherwise
 * the variable is looked up by id and must exist with the same type. The lookup result becomes the
 * valid value, and validation passes only if the id, name and type still match.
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

        public bool ValidateAtControlCreation(IVariable newValue, Guid controlId, out IVariable validValue)
        {
            return ValidateVariable(newValue, out validValue);
        }

        public bool ValidateAtPropertyChanging(IVariable newValue, out IVariable validValue)
        {
            return ValidateVariable(newValue, out validValue);
        }

        private bool ValidateVariable(IVariable variable, out IVariable validVariable)
        {
            // The empty variable is assigned first, so every early return below hands back
            // EmptyVariable.Instance.
            validVariable = EmptyVariable.Instance;
            if (variable == null)
            {
                return false;
            }

            if (variable.IsEmpty)
            {
                return true;
            }

            var selectedVariable = _variableSelector.GetVariableById(variable.Id);
            // A variable that is missing from the selector, or whose type has changed, is treated
            // as unusable and replaced by the empty variable.
            if (selectedVariable.IsEmpty || IsDifferentVariablesType(variable, selectedVariable))
            {
                return false;
            }

            // Example: a reference with the same id and type but an older name returns false, yet
            // validVariable is the selector's variable with the current name. The caller can
            // therefore adopt the repaired reference.
            validVariable = selectedVariable;
            return IsSameVariable(variable, validVariable);
        }

        private static bool IsSameVariable(IVariable variable1, IVariable variable2)
        {
            return variable1.Id == variable2.Id && variable1.Name == variable2.Name && variable1.Type == variable2.Type;
        }

        private static bool IsDifferentVariablesType(IVariable variable1, IVariable variable2)
        {
            return variable1.Type != variable2.Type;
        }
    }
}
