/*
 * Holds an action group as the value of a property-grid element and lets it be edited through
 * ActionsSelectionEditor. Through IVariableProperty it also gives the element's own ItemGuid and
 * the target variable of the group. That target is read from the group's one action whose type is
 * not Call.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ActionsSelection;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.LibraryGraphDisplay.Models.Properties
{
    /// <summary>
    /// Элемент действия
    /// </summary>
    internal sealed class PropertyActionGroup : BasePropertyElement, IVariableProperty
    {
        #region Constructors.

        /// <summary>Конструктор</summary>
        public PropertyActionGroup(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
        }

        /// <summary>Конструктор копирования</summary>
        public PropertyActionGroup(BasePropertyElement other)
            : base(other)
        {
            
        }

        #endregion

        #region Properties.

        /// <summary>
        /// Значение ActionGroup
        /// </summary>
        [Browsable(true)]
        [Editor(typeof (ActionsSelectionEditor), typeof(UITypeEditor))]
        public override object Value
        {
            get { return _value; }
            // The setter has no equality check here, so even an unchanged value is passed on to
            // SetValue.
            set { SetValue(value, true); }
        }

        /// <summary>
        /// Привести Value к ActionGroup-классу
        /// </summary>
        private IActionGroup ActionGroup
        {
            // This is null when Value is not an IActionGroup, and the Variable getter relies on
            // that null check.
            get { return Value as IActionGroup; }
            set { Value = value; }
        }

        /// <summary>
        /// Идентификатор переменной - цели
        /// </summary>
        [Browsable(false)]
        public Guid Variable
        {
            get
            {
                var actionGroup = ActionGroup;
                if(actionGroup != null)
                {
                    // SingleOrDefault gives null when no action is a non-Call action. It throws
                    // InvalidOperationException when two or more are, so the group may hold any
                    // number of Call actions but at most one other action.
                    var action = actionGroup.Actions.SingleOrDefault(a => a.Type != ActionType.Call);
                    if (action != null) return action.TargetId;
                }
                // This is reached when there is no action group or when every action is a Call.
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Идентификатор свойства
        /// </summary>
        [Browsable(false)]
        public Guid Id
        {
            get { return ItemGuid; }
        }

        #endregion
    }
}
