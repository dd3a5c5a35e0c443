using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyConverters
{
    /// <summary>
    /// Конвертер цвета
    /// </summary>
    internal sealed class PropertyColorConverter : TypeConverter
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
            // Only text typed in the grid is added to what the base converter accepts.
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

            // Any instance that is not an IControlElement is rejected, including null.
            if (!(context.Instance is IControlElement)) throw new ArgumentNullException("ControlElementPropertyEditors is null");

            try
            {
                // A null value throws in ToString and is caught. An unknown name does not throw:
                // it returns a colour with IsKnownColor false.
                return Color.FromName(value.ToString());
            }
            catch (Exception ex)
            {
                // The error is kept for Release instead of rethrown; a second failure before
                // Release overwrites the first.
                _exception = ex;
            }
            // On failure the grid gets the current value back, so the property stays unchanged.
            return property.Value;
        }
        /// <summary>
        /// Возвращает ошибку, если произошла, сбрасываетошибку
        /// </summary>
        /// <returns>Exception</returns>
        public Exception Release()
        {
            // The atomic read-and-clear hands each error out once. It returns null if nothing
            // failed since the last call.
            return Interlocked.Exchange(ref _exception, null);
        }
    }
}
