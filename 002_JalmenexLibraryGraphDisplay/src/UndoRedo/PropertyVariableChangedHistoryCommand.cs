/*
 * Extends the property edit for variable-valued properties. Before a value is applied, it checks
 * that the value is an IVariable, that the host variable manager can resolve it and that its type
 * fits the property. Any value that fails this check is replaced with EmptyVariable.Instance.
 */
using System;

using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;

namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    internal class PropertyVariableChangedHistoryCommand : PropertyChangedHistoryCommand
    {
        private readonly IHostVariableManager _variableManager;

        public PropertyVariableChangedHistoryCommand(BasePropertyElement property, object oldValue, object newValue, IHostVariableManager variableManager)
            : base(property, oldValue, newValue)
        {
            _variableManager = variableManager;
        }

        public override void Execute()
        {
            var newVariable = _newValue as IVariable;

            if (!ValidateVariable(newVariable))
            {
                // The replacement is written back into the field, so every later redo applies the
                // empty variable without validating again.
                _newValue = EmptyVariable.Instance;
            }

            base.Execute();
        }

        public override void UnExecute()
        {
            var oldVariable = _oldValue as IVariable;

            if (!ValidateVariable(oldVariable))
            {
                _oldValue = EmptyVariable.Instance;
            }

            base.UnExecute();
        }

        /// <summary>
        /// Returns false for a null value, a value that is not an IVariable, an incompatible type
        /// or any exception, such as a failed lookup. An empty variable passes without a lookup. As
        /// a side effect, the variable takes the name the manager currently holds for its id.
        /// </summary>
        private bool ValidateVariable(IVariable? newVariable)
        {
            try
            {
                if (newVariable is null)
                {
                    return false;
                }

                if (newVariable.IsEmpty)
                {
                    return true;
                }

                var baseNewValue = _variableManager.GetVariable(newVariable.Id);

                newVariable.Name = baseNewValue.Name;
                return _property.TypeProperty.IsCompatible(baseNewValue.Type);
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
