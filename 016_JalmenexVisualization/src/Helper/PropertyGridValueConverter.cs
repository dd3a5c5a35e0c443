/*
 * Checks text typed into a property grid against the edited control element's validator before
 * accepting it. A rejected value does not throw out of the grid: the exception is kept, the
 * property's current value is returned, and the caller collects the kept exception later through
 * Release.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.Visualization.Elements.ElementProperties;

namespace Jalmenex.Visualization.Helper
{
    internal sealed class PropertyGridValueConverter : TypeConverter, IExceptionInterceptor
    {
        private Exception? _exception;

        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
        {
            BasePropertyElement propertyElement = ((ElementPropertyDescriptor)context!.PropertyDescriptor!).PropertyElement;
            ControlElement? controlElement = context.Instance as ControlElement;

            // The grid context must describe a ControlElement instance; anything else raises
            // ArgumentNullException.
            if (controlElement == null)
                throw new ArgumentNullException(nameof(controlElement));

            try
            {
                // The value is passed by ref, so the returned object reflects any change
                // VerifyValue makes to it.
                controlElement.VerifyValue(ref value, propertyElement.PropertyValidator);

                return value;
            }
            catch (Exception ex)
            {
                _exception = ex;
            }

            return propertyElement.Value;
        }

        public Exception? Release()
        {
            // Takes the stored exception and clears it in one atomic step, so each failure is
            // handed out once.
            return Interlocked.Exchange(ref _exception, null);
        }
    }
}
