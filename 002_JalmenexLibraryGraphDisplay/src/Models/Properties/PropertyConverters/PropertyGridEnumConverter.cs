using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;


namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters
{
    /// <summary>
    /// Converter between enum values and their descriptions.
    /// </summary>
    internal class PropertyGridEnumConverter : EnumConverter
    {
        /// <summary>
        /// Type.
        /// </summary>
        private readonly Type _enumType;

        /// <summary>
        /// Constructor for PropertyGridEnumConverter.
        /// </summary>
        public PropertyGridEnumConverter(Type type) : base(type)
        {
            _enumType = type;
        }
        
        /// <summary>
        /// Checks whether the controler can convert to this type.
        /// </summary>
        /// <param name="context">Description.</param>
        /// <param name="destinationType">Source type.</param>
        /// <returns>True if the controler can convert to this type, false otherwise.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only string targets are offered; ConvertTo below ignores destinationType and always
            // returns a string.
            return destinationType == typeof (string);
        }

        /// <summary>
        /// Converts from source type to destination type.
        /// </summary>
        /// <param name="context">Description.</param>
        /// <param name="culture">Current culture.</param>
        /// <param name="value">Input value.</param>
        /// <param name="destinationType">Source type.</param>
        /// <returns>Result value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            // value may be the enum or any number Convert.ToInt32 accepts. An undefined number or
            // an unnamed flags combination gives a null name, and GetField then throws
            // ArgumentNullException.
            int intValue = Convert.ToInt32(value);
            
            FieldInfo fieldInformation = _enumType.GetField(Enum.GetName(_enumType, intValue));
            var descriptionAttribute = (DescriptionAttribute) Attribute.GetCustomAttribute(
                fieldInformation, typeof(DescriptionAttribute));
            
            // A member without a Description attribute is shown as value.ToString().
            return descriptionAttribute == null ? value.ToString() : descriptionAttribute.Description;
        }

        /// <summary>
        /// Checks whether the controler can convert from this type.
        /// </summary>
        /// <param name="context">Description.</param>
        /// <param name="sourceType">Source type.</param>
        /// <returns>True if the controler can convert from this type, false otherwise.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof (string);
        }

        /// <summary>
        /// Converts from source type to destination type.
        /// </summary>
        /// <param name="context">Description.</param>
        /// <param name="culture">Current culture.</param>
        /// <param name="value">Input value.</param>
        /// <returns>Result value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Descriptions must match exactly, case included, and the first member carrying that
            // text wins. value must be a string, or the cast throws InvalidCastException.
            foreach (FieldInfo fieldInformation in _enumType.GetFields())
            {
                var descriptionAttribute = (DescriptionAttribute) Attribute.GetCustomAttribute(
                fieldInformation, typeof(DescriptionAttribute));

                if ((descriptionAttribute != null) && ((string) value) == descriptionAttribute.Description)
                {
                    return Enum.Parse(_enumType, fieldInformation.Name);
                }
            }

            // When no description matches, Enum.Parse tries member names case-sensitively and also
            // accepts numeric strings. It throws ArgumentException for any other text.
            return Enum.Parse(_enumType, (string) value);
        }
    }
}
