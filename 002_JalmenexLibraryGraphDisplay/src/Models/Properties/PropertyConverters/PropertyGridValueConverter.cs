using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters
{
    /// <summary>
    /// Конвертер свойства (переменной)
    /// </summary>
    internal sealed class PropertyGridValueConverter : TypeConverter
    {
        /// <summary>
        /// Exception
        /// </summary>
        private Exception _exception;

        /// <summary>
        /// Gets a value indicating whether this converter can convert an object in the given source type to an object used in the .NET Framework Properties grid.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Convert object to another type
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // This runs outside the try, so a null context or a descriptor of another type throws
            // to the caller and is not stored.
            var property = ((ElementPropertyDescriptor)context.PropertyDescriptor).PropertyElement;

            var controlElement = context.Instance as IControl;
            // Any instance that is not an IControl is rejected, including null.
            if (controlElement == null) throw new ArgumentNullException("ControlElementPropertyEditors is null");

            try
            {
                // value is passed by ref, so deserialization sees whatever VerifyValue leaves in
                // it; validation must stay first.
                controlElement.VerifyValue(ref value, property.Validator);
                // The text is parsed into the property's declared TypeProperty, in the culture the
                // grid shows the value in.
                return ValuesDeserializer.GetConcreteValueFromString(value, property.TypeProperty, culture);
            }                
            catch (Exception e)
            {
                // Kept for Release instead of rethrown; only the latest failure is retained.
                _exception = e;
            }
            // Returning the current value leaves the property unchanged after a rejected entry.
            return property.Value;
        }
        
        
        /// <summary>
        /// Возвращает ошибку, если произошла, сбрасываетошибку
        /// </summary>
        /// <returns>Exception</returns>
        public Exception Release()
        {
            // The atomic read-and-clear hands each error out once, and returns null when none
            // occurred.
            return Interlocked.Exchange(ref _exception, null);
        }
    }
}
