using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces.TypeConverters
{
    /// <summary>
    /// Конвертер для номера порта TCP в виде строки
    /// </summary>
    public sealed class TcpPortConverter : TypeConverter, IExceptionInterceptor
    {
        /// <summary>
        /// Port 0 is excluded, so the valid range is 1..65535.
        /// </summary>
        private readonly ushort _minValue = 1;
        private readonly ushort _maxValue = 65535;
        
        private Exception _exception;

        /// <summary>
        /// <see langword="true"/> - значение можно конвертировать из указанного типа в номер порта
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) 
            => sourceType == typeof(string) || sourceType == typeof(ushort);

        /// <summary>
        /// Конвертирует из указанного типа в номер порта
        /// </summary>
        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo culture,
            object? value)
        {
            var descriptor = context.PropertyDescriptor;
            // Any value is accepted through its ToString, so a ushort and a string such as "502"
            // are handled alike.
            if (ushort.TryParse(value.ToString(), out var port) && port >= _minValue && port <= _maxValue)
                return port;
            // Bad input does not throw. The error is saved for Release, and the current property
            // value is returned so the grid keeps the old value.
            _exception = new Exception(string.Format(Resources.RangeError, _minValue, _maxValue));
            // Without a property descriptor the result is null.
            return descriptor == null ? null : descriptor.GetValue(context.Instance);
        }
        
        /// <summary>
        /// Отпустить запрашиваемое исключение для вывода сообщения
        /// </summary>
        public Exception Release() => Interlocked.Exchange(ref _exception, null);
    }
}
