/*
 * Property element whose value is a VariableType. The grid edits it through the typed VariableType
 * property with an enum converter, while the untyped Value is hidden from it. Both setters skip
 * SetValue when the stored value already equals the new one. Both constructors set the formatter
 * type to Float.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
    /// <summary>
    ///  Тип переменной свойства.
    /// </summary>
    [Serializable]
    public sealed class PropertyVariableType : BasePropertyElement
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="name">Имя свойства.</param>
        /// <param name="typeProperty">Тип свойства.</param>
        public PropertyVariableType(string name, VariableType typeProperty) : base(name, typeProperty)
        {
            // New instances start as Integer. The copy constructor takes the value from
            // base(other) instead.
            _value = VariableType.Integer;
            _formatterType = FormatterType.Float;
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="other">Свойство в базовом типе.</param>
        public PropertyVariableType(BasePropertyElement other) : base(other)
        {
            _formatterType = FormatterType.Float;
        }

        /// <summary>
        /// Тип переменной.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(PropertyGridEnumConverter))]
        public VariableType VariableType
        {
            // The cast assumes _value holds a VariableType: any other boxed type, or null, throws
            // here.
            get { return (VariableType) _value; }
            set
            {
                if (Equals(_value, value))
                {
                    return;
                }

                SetValue(value);
            }
        }

        /// <inheritdoc />
        [System.ComponentModel.Browsable(false)]
        public override object Value
        {
            // Unlike VariableType, this getter does no cast, and its setter accepts any object.
            get => _value;
            set
            {
                if (Equals(_value, value))
                {
                    return;
                }

                SetValue(value);
            }
        }
    }
}
