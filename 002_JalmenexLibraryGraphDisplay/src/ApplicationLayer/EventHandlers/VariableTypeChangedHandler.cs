/*
 * Reacts to a change of a control's variable type by keeping the bound variable, its declared type
 * and its string group in step. Handle fetches three required properties from the control. When no
 * variable is bound, it applies the new type and rebuilds the strings at once. Otherwise it asks
 * the user first, then either reverts the type selector or unbinds the variable before applying
 * the new type.
 */
using System;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.EventHandlers
{
    using Jalmenex.GraphicInterfaces;
    using Jalmenex.LibraryGraphDisplay.ControlsProperties;
    using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
    using Jalmenex.LibraryGraphDisplay.ExternalVariables;
    using Jalmenex.LibraryGraphDisplay.Models;
    using Jalmenex.LibraryGraphDisplay.Properties;
    using Jalmenex.LibraryGraphDisplay.WpfExtensions;

    internal class VariableTypeChangedHandler
    {
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IControl _control;

        public VariableTypeChangedHandler(IDialogMessageService dialogMessageService, IControl control)
        {
            this._dialogMessageService = dialogMessageService;
            this._control = control;
        }

        internal void Handle(VariableTypeChangedEvent ev)
        {
            // Each lookup throws InvalidOperationException if the property is absent or is not a
            // BasePropertyElement, so the handler never runs half-way on a partial control.
            var varProperty = this._control.GetProperty("Variable") as BasePropertyElement ?? throw new InvalidOperationException();
            var variableTypeElement = this._control.GetProperty("VariableType") as BasePropertyElement ?? throw new InvalidOperationException();
            var strings = this._control.GetProperty("Strings") as BasePropertyElement ?? throw new InvalidOperationException();

            // Both null and EmptyVariable.Instance count as "no variable bound", so neither case
            // triggers the confirmation dialog.
            if (object.Equals(varProperty.Value, EmptyVariable.Instance) || varProperty.Value == null)
            {
                varProperty.TypeProperty = ev.NewValue;
                strings.Value = CreateDynamicStringGroupByType(ev.NewValue);
            }
            else
            {
                // The cast assumes any non-empty value implements IVariable; the variable's name
                // is put into the warning text.
                var result = this._dialogMessageService.Show(string.Format(Resources.VariableHasReference, ((IVariable)varProperty.Value).Name),
                    "Jalmenex Logic",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Exclamation);

                // Any answer other than Yes restores ev.OldValue on the type selector and leaves
                // the variable and strings as they were.
                if (result != MessageBoxResult.Yes)
                {
                    variableTypeElement.SetValue(ev.OldValue, false, false);
                    return;
                }

                // Unbinding comes before the type change, so the variable property never keeps a
                // variable next to the new type.
                varProperty.Value = EmptyVariable.Instance;
                varProperty.TypeProperty = ev.NewValue;

                strings.Value = CreateDynamicStringGroupByType(ev.NewValue);
            }
        }

        /// <summary>
        /// ExternalBool yields two strings (the default and an empty one with 1), ExternalDInt
        /// yields only the default, and any other type throws NotSupportedException, which escapes
        /// Handle.
        /// </summary>
        private static DynamicStringGroup CreateDynamicStringGroupByType(VariableType type) => type switch
        {
            VariableType.ExternalBool => new DynamicStringGroup { DynamicStrings = new[] { DynamicString.AsDefault(), new DynamicString(string.Empty, 1) } },
            VariableType.ExternalDInt => new DynamicStringGroup { DynamicStrings = new[] { DynamicString.AsDefault() } },
            _ => throw new NotSupportedException(),
        };
    }
}
