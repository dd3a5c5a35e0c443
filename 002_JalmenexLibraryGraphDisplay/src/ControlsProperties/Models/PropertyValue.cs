/*
 * Property element holding a plain value. The grid shows it through PropertyGridValueConverter and
 * falls back to DefaultValue while nothing is stored.
 */
using System;
using System.Xml.XPath;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
	/// <summary>
    /// Значение свойства.
    /// </summary>
    [Serializable]
    [Obsolete]
    public sealed class PropertyValue : BasePropertyElement
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="name">Имя свойства.</param>
        /// <param name="typeProperty">Тип свойства.</param>
        public PropertyValue(string name, VariableType typeProperty) : base(name, typeProperty)
        {
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="other">Свойство в базовом типе.</param>
        public PropertyValue(BasePropertyElement other) : base(other)
        {
        }

        /// <inheritdoc />
        [System.ComponentModel.TypeConverter(typeof(PropertyGridValueConverter))]
		[System.ComponentModel.Browsable(true)]
        public override object Value
        {
            // While _value is null, reads return DefaultValue instead.
            get => _value ?? DefaultValue;
            set
            {
                // The comparison uses the stored _value, not the getter, so assigning DefaultValue
                // to an unset property still calls SetValue.
                if (Equals(_value, value))
                {
                    return;
                }

                SetValue(value);
            }
        }
    }
}
