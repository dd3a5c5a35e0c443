/*
 * Holds a property value that is either a bound variable (an IVariableDescriptor) or a constant.
 * It tracks which one through IsVariableBinding, and it keeps the last constant in _constValue
 * even while a variable is bound.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq.Expressions;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyConverters;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.LibraryGraphDisplay.Models.Properties
{
    /// <summary>Value's property elemen</summary>
    [Serializable]
    public sealed class PropertyValue : BasePropertyElement
    {
        #region Constructors.

        /// <summary>Конструктор</summary>
        public PropertyValue(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
        }

        /// <summary>Конструктор копирования</summary>
        public PropertyValue(BasePropertyElement other)
            : base(other)
        {
        }

        #endregion

        #region Overrides.

        /// <summary>
        /// Determines whether the value should be code generated or serialized.
        /// </summary>
        /// <returns>True if the value should be code generated or serialized; otherwise, false.</returns>
        public override bool ShouldSerializeValue()
        {
            // This always reports the value as not needing serialization, so designers treat it as
            // a default value whatever it holds.
            return false;
        }
        
        #endregion

        #region Properties.

        /// <summary> Значение свойства (переменной). </summary>
        [Browsable(true)]
        [Editor(typeof(PropertyValueEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PropertyGridValueConverter))]
        public override object Value
        {
            get
            {
                // This falls back to the stored constant when no current value is set.
                if (_value == null) return _constValue;
                return _value;
            }
            set
            {
                if (Equals(_value, value)) return;
                // Binding a variable leaves _constValue alone. Setting 3 and then a descriptor D
                // gives _value = D while _constValue stays 3. Any other value, including null,
                // replaces the constant and raises ConstValue.
                if (value is IVariableDescriptor)
                    IsVariableBinding = true;
                else {
                    IsVariableBinding = false;
                    _constValue = value;
                    OnPropertyChanged(() => ConstValue);
                }
                // The field is written directly rather than through SetValue, and a "Value" change
                // is raised for both kinds.
                _value = value;
                
                OnPropertyChanged("Value");
            }
        }

        #endregion
    }
}
