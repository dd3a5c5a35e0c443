/*
 * Holds a variable reference as a property value, edited through MyVariableEditor and
 * PropertyVariableConverter. Through IVariableProperty it gives the element's ItemGuid and the
 * variable's UniqueId. A missing, empty or non-descriptor value is reported as Guid.Empty.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyConverters;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.LibraryGraphDisplay.Models.Properties
{
    /// <summary>
    /// Переменная.
    /// </summary>
    [Serializable]
    internal sealed class PropertyVariable : BasePropertyElement, IVariableProperty
    {
        #region Constructors.

        /// <summary>Конструктор</summary>
        public PropertyVariable(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
        }

        /// <summary>Конструктор копирования</summary>
        public PropertyVariable(BasePropertyElement other)
            : base(other)
        {
        }

        #endregion

        #region Properties.

        /// <summary> Значение свойства (переменной). </summary>
        [Editor(typeof(MyVariableEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PropertyVariableConverter))]
        public override object Value
        {
            get { return _value; }
            set
            {
                // An equal value, checked by the static Equals with nulls allowed, returns before
                // SetValue.
                if (Equals(_value, value)) return;
                SetValue(value, true);
            }
        }
        
        /// <summary>
        /// Идентификатор переменной
        /// </summary>
        [Browsable(false)]
        public Guid Variable { get { return _variable != null && !_variable.IsEmpty ? _variable.UniqueId : Guid.Empty; } }

        /// <summary>
        /// Идентификатор свойства
        /// </summary>
        [Browsable(false)]
        public Guid Id
        {
            // This is the element's own identity, unlike Variable, which identifies the referenced
            // variable.
            get { return ItemGuid; }
        }

        /// <summary>
        /// This is recomputed from Value on each read with nothing cached. It is null when Value is
        /// not an IVariableDescriptor.
        /// </summary>
        private IVariableDescriptor _variable { get { return Value as IVariableDescriptor; } }

        #endregion
    }
}
