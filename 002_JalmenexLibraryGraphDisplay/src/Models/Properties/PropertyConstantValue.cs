/*
 * Holds a plain constant as a property value. Text typed into the grid is turned into the
 * property's declared type by PropertyGridValueConverter.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyConverters;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.LibraryGraphDisplay.Models.Properties
{
    /// <summary>Свойство константа</summary>
    [Serializable]
    internal sealed class PropertyConstantValue : BasePropertyElement
    {
        #region Constructors.

        /// <summary>Конструктор</summary>
        public PropertyConstantValue(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
        }

        /// <summary>Конструктор копирования</summary>
        public PropertyConstantValue(BasePropertyElement other)
            : base(other)
        {
        }    

        #endregion

        #region Properties.

        /// <summary> Значение свойства (переменной). </summary>
        [TypeConverter(typeof(PropertyGridValueConverter))]
        public override object Value
        {
            get { return _value; }
            set
            {
                // The static Equals handles null on either side and compares boxed values by
                // value. Storing 5 over a held 5 therefore returns early and never reaches
                // SetValue.
                if (Equals(_value, value)) return;
                SetValue(value, true);
            }
        }

        #endregion
    }
}
