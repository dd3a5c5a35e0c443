/*
 * Property-edit history entry for variable-bound properties. Before a value is applied in either
 * direction, it is checked against the variable manager and the property's type, and it is
 * replaced by the empty variable if the check fails.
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
            this._variableManager = variableManager;
        }

        public override void Execute()
        {
            var oldVar = this._newValue as IVariable;
            if (!ValidateVariable(oldVar))
            {
                // The replacement is stored in the field, so later redos start from the empty
                // variable.
                this._newValue = EmptyVariable.Instance;
            }
            base.Execute();
        }

        public override void UnExecute()
        {
            var oldVar = this._oldValue as IVariable;
            if (!ValidateVariable(oldVar))
            {
                this._oldValue = EmptyVariable.Instance;
            }
            base.UnExecute();
        }

        /// <summary>
        /// Null or a non-IVariable value is invalid, and an empty variable is always valid. Any
        /// other value is looked up by Id, its Name is overwritten with the looked-up name, and it
        /// is valid only if the property type accepts the looked-up type. Any exception counts as
        /// invalid.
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

                var var = this._variableManager.GetVariable(newVariable.Id);
                newVariable.Name = var.Name;

                return this._property.TypeProperty.IsCompatible(var.Type);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
