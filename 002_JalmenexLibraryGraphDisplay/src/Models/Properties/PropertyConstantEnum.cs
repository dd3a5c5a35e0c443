using System;
using System.Collections.Generic;
using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyConverters;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties
{
    /// <summary>
    /// Constant property for special types.
    /// </summary>
    /// <typeparam name="T">Constant type.</typeparam>
    [Serializable]
    internal sealed class PropertyConstantEnum<T> : BasePropertyElement
    {
        #region Fields

        /// <summary>
        /// Maps each enum type to its grid formatter; any type not listed gets
        /// FormatterType.String. This is an instance field, so each property holds its own map.
        /// </summary>
        private readonly Dictionary<Type, FormatterType> _formatterTypes = new Dictionary<Type, FormatterType>
        {
            {typeof(AccessLevelEnum), FormatterType.EnumFormatter},
            {typeof(Ft8xxFontSize), FormatterType.List},
            {typeof(HorizontalAlignment), FormatterType.List},
            {typeof(VerticalAlignment), FormatterType.List},
            {typeof(LimitedStretch), FormatterType.List},
            {typeof(VisualStyle), FormatterType.List}
        };

        private T _variableType;

        #endregion
        
        #region ValueProperties

        /// <summary>
        /// Check whether the value should be set up.
        /// </summary>
        /// <returns>True if the value is set difined by the user, false otherwise.</returns>
        public override bool ShouldSerializeValue()
        {
            return false;
        }
        
        /// <summary>
        /// Property value.
        /// </summary>
        [Browsable(false)]
        public override object Value
        {
            get { return _value; }
            set
            {
                if (Equals(_value, value))
                {
                    return;
                }
                
                SetValue(value, true);
            }
        }

        /// <summary>
        /// Property type.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(PropertyGridEnumConverter))]
        public T VariableType
        {
            // RefreshProperties.All makes the grid re-read every property after this changes, and
            // the converter shows Description texts instead of member names.
            get { return _variableType; }
            set
            {
                _variableType = value;
            }
        }

        #endregion
        
        #region Constructors

        /// <summary>
        /// Constructor for PropertyConstantEnum.
        /// </summary>
        /// <param name="name">Property name.</param>
        /// <param name="typeProperty">Variable type.</param>
        public PropertyConstantEnum(string name, VariableType typeProperty) : base(name, typeProperty)
        {
            try
            {
                // _variableType still holds default(T) here, so for an enum T the lookup key is
                // typeof(T) itself.
                _formatterType = _formatterTypes[_variableType.GetType()];
            }
            catch (KeyNotFoundException)
            {
                _formatterType = FormatterType.String;
            }
        }

        /// <summary>
        /// Copy constructor for PropertyConstantEnum.
        /// </summary>
        public PropertyConstantEnum(BasePropertyElement other) : base(other)
        {
            // other must be a PropertyConstantEnum<T> with the same T, otherwise this cast throws
            // InvalidCastException.
            _variableType = ((PropertyConstantEnum<T>) other)._variableType;
            try
            {
                _formatterType = _formatterTypes[_variableType.GetType()];
            }
            catch (KeyNotFoundException)
            {
                _formatterType = FormatterType.String;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check whether the property value is default.
        /// </summary>
        /// <returns>True if the property value is default, false otherwise.</returns>
        protected override bool IsValueDefault()
        {
            // Compares the underlying numbers, so a boxed enum member and a boxed int with the
            // same value both count as the default. A value outside the Int32 range makes
            // Convert.ToInt32 throw OverflowException.
            return Convert.ToInt32(_value) == Convert.ToInt32(DefaultValue);
        }
        
        #endregion
    }
}
