/*
 * Changes the variable type of a control's properties, asking the user first when bound variables
 * or non-default constants would be lost. Both public ChangeProperty overloads route to private
 * Change methods. One handles only the Variable property and can queue a rebuild of the Strings
 * property; the other handles a list of named properties plus Variable. Each Change returns false
 * if the user declines the dialog. Otherwise it clears bindings, sets TypeProperty and then runs
 * any queued actions. The dialog service injected at construction is the only shared state.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices
{
    public class ChangeVariableTypeService
    {
        /// <summary>
        /// Shows every Yes/No warning in this class; the constructor stores it without a null
        /// check.
        /// </summary>
        private readonly IDialogMessageService _dialogMessageService;

        public ChangeVariableTypeService(IDialogMessageService dialogMessageService)
        {
            _dialogMessageService = dialogMessageService;
        }

        /// <summary>
        /// Меняет тип свойства Variable для элемента управления.
        /// </summary>
        /// <param name="control">Элемент управления.</param>
        /// <param name="newType">Значения типа, который надо установить.</param>
        /// <param name="changeStringsProperty">Значение true, если надо пересоздать динамические строки для нового типа.</param>
        public bool ChangeProperty(IPropertyProvider control, VariableType newType, bool changeStringsProperty = false)
        {
            // When true, a closure that replaces Strings with a group built for newType is queued;
            // it runs only after the change is accepted and the type has been applied.
            if (changeStringsProperty)
            {
                var stringsProperty = control.GetProperty("Strings");
                // For a type other than Bool or Int this closure throws NotSupportedException, and
                // that happens after the Variable property's TypeProperty has already been
                // changed.
                var actions = new List<Action>() { () => stringsProperty.Value = CreateDynamicStringGroupByType(newType) };

                return Change(control, newType, actions);
            }
            else
            {
                return Change(control, newType);
            }
        }

        /// <summary>
        /// Меняет тип свойства Variable и дополнительных свойств для элемента управления.
        /// </summary>
        public bool ChangeProperty(IPropertyProvider control, VariableType newType, params string[] additionalProperties)
        {
            // With no additional names, this falls back to the single-Variable path, which does
            // not require a PropertyConstantOptionalVariable in any list.
            if (additionalProperties.Any())
            {
                // Each name is resolved through GetProperty and Variable is appended last; the
                // cast to PropertyVariable throws InvalidCastException if the control's Variable
                // property is of another type.
                var properties = additionalProperties.Select(control.GetProperty).ToList();
                var variableProperty = (PropertyVariable)control.GetProperty("Variable");
                properties.Add(variableProperty);

                return Change(control, newType, properties, null);
            }
            else
            {
                return Change(control, newType);
            }
        }

        private bool Change(IPropertyProvider control,
                            VariableType newType,
                            List<BasePropertyElement> properties,
                            IEnumerable<Action>? setAdditionalPropertyValues = null)
        {
            // With no bound variables and no changed constants, the new type is applied at once
            // and no dialog is shown.
            if (NeedUserAllowance(properties, out string message) == false)
            {
                SetTypeForVariableListAndActions(properties, newType, setAdditionalPropertyValues);
                return true;
            }

            // The warning text comes from NeedUserAllowance, and only a Yes answer lets the change
            // go ahead.
            var messageBoxResult = _dialogMessageService.Show(message,
                                                              Resources.JalmenexLogicTitle,
                                                              MessageBoxButton.YesNo,
                                                              MessageBoxImage.Warning);
            // Any result other than Yes leaves every property untouched and returns false.
            if (messageBoxResult != MessageBoxResult.Yes)
            {
                return false;
            }

            SetTypeForVariableListAndActions(properties, newType, setAdditionalPropertyValues);
            return true;
        }

        /// <summary>
        /// Collects the names of bound variables and counts constant-or-variable properties whose
        /// constant differs from its default; either finding makes the caller ask the user. The
        /// message uses the category of the first PropertyConstantOptionalVariable, so the list
        /// must contain one or ArgumentException is thrown.
        /// </summary>
        private static bool NeedUserAllowance(List<BasePropertyElement> properties, out string message)
        {
            bool needUserAllowance = false;
            message = string.Empty;
            var variableNames = new List<string>();

            int outdatedPropertiesCount = 0;
            var category = properties.FirstOrDefault(p => p is PropertyConstantOptionalVariable)?.Category;
            if (category is null)
            {
                throw new ArgumentException($"Properties don't contains items of type {nameof(PropertyConstantOptionalVariable)}", nameof(properties));
            }
            var categoryName = category;

            foreach (var property in properties)
            {
                // A property holding a real variable (anything other than EmptyVariable)
                // contributes that variable's name.
                if (property.Value is IVariable variable && variable != EmptyVariable.Instance)
                {
                    variableNames.Add(variable.Name);
                }
                else if (property is PropertyConstantOptionalVariable constantOptionalVariable)
                {
                    // For a constant-or-variable property, a bound variable contributes its name;
                    // otherwise the constant is compared with DefaultValue converted to float. For
                    // example, a constant of 5 against a default of 0 counts as one outdated
                    // property.
                    if (constantOptionalVariable.State.VariableIsEmpty is false)
                    {
                        variableNames.Add(constantOptionalVariable.State.Variable.Name);
                    }
                    else if (constantOptionalVariable.State.Constant != Convert.ToSingle(constantOptionalVariable.DefaultValue))
                    {
                        outdatedPropertiesCount++;
                    }
                }
            }

            if (variableNames.Count != 0 || outdatedPropertiesCount != 0)
            {
                // Variable names take priority over outdated constants in the message. Duplicates
                // are removed and each name is quoted, for example 'A', 'B', with the category
                // name filling the second placeholder.
                message =
                    variableNames.Count > 0
                    ? string.Format(Resources.VariableWithCategoryHasReference, $"'{string.Join("', '", variableNames.Distinct())}'", categoryName)
                    : string.Format(Resources.CategoryPropertiesResetDefault, categoryName);

                needUserAllowance = true;
            }

            return needUserAllowance;
        }

        /// <summary>
        /// Single-property path: only the Variable property is checked, and an empty or null value
        /// skips the dialog.
        /// </summary>
        private bool Change(IPropertyProvider control,
                            VariableType newType,
                            IEnumerable<Action>? setAdditionalPropertyValues = null)
        {
            var variableProperty = control.GetProperty("Variable");
            if (Equals(variableProperty.Value, EmptyVariable.Instance) ||
                variableProperty.Value is null)
            {
                SetTypeAndActions(variableProperty, newType, setAdditionalPropertyValues);
                return true;
            }

            // The value is cast to IVariable to get its name; a non-null, non-empty value of any
            // other type would make this cast throw.
            var message = string.Format(Resources.VariableHasReference, ((IVariable)variableProperty.Value).Name);

            var messageBoxResult = _dialogMessageService.Show(message,
                                                              Resources.JalmenexLogicTitle,
                                                              MessageBoxButton.YesNo,
                                                              MessageBoxImage.Warning);
            if (messageBoxResult != MessageBoxResult.Yes)
            {
                return false;
            }

            // After confirmation the binding is cleared to EmptyVariable before the type changes,
            // so no variable of the old type stays attached.
            variableProperty.Value = EmptyVariable.Instance;
            SetTypeAndActions(variableProperty, newType, setAdditionalPropertyValues);
            return true;
        }

        /// <summary>
        /// Brings each property in line with the new type: bound variables become EmptyVariable,
        /// constant-or-variable properties are reset to their float default with no variable, and
        /// then TypeProperty is set. Queued actions run only after every property carries the new
        /// type.
        /// </summary>
        private void SetTypeForVariableListAndActions(IList<BasePropertyElement> properties,
                                                      VariableType newType,
                                                      IEnumerable<Action>? setAdditionalPropertyValues)
        {
            foreach (var property in properties)
            {
                if (property.Value is IVariable variable && variable != EmptyVariable.Instance)
                {
                    property.Value = EmptyVariable.Instance;
                }
                else if (property is PropertyConstantOptionalVariable constantOptionalVariable)
                {
                    // This reset also runs for properties whose constant already equals its
                    // default.
                    constantOptionalVariable.UpdateState(Convert.ToSingle(property.DefaultValue), EmptyVariable.Instance, false);
                }

                property.TypeProperty = newType;
            }

            if (setAdditionalPropertyValues is null)
            {
                return;
            }

            foreach (var action in setAdditionalPropertyValues)
            {
                action();
            }
        }

        /// <summary>
        /// Sets the new type on one property and then runs the queued actions in order; with null
        /// actions, only the type changes.
        /// </summary>
        private void SetTypeAndActions(BasePropertyElement variableProperty,
                                       VariableType newType,
                                       IEnumerable<Action>? setAdditionalPropertyValues)
        {
            variableProperty.TypeProperty = newType;

            if (setAdditionalPropertyValues is null)
            {
                return;
            }

            foreach (var action in setAdditionalPropertyValues)
            {
                action();
            }
        }

        /// <summary>
        /// Builds a default string group for the new type. Bool gets the default item plus an item
        /// built from an empty string and 1, Int gets only the default item, and any other type
        /// throws NotSupportedException.
        /// </summary>
        private static StringGroup CreateDynamicStringGroupByType(VariableType type)
        {
            return type switch
            {
                VariableType.Bool =>
                new StringGroup()
                {
                    StringGroupItems = new StringGroupItem[] { StringGroupItem.AsDefault(), new StringGroupItem(string.Empty, 1)}
                },
                VariableType.Int =>
                new StringGroup()
                {
                    StringGroupItems = new StringGroupItem[] { StringGroupItem.AsDefault()}
                },
                _ => throw new NotSupportedException(),
            };
        }
    }
}
