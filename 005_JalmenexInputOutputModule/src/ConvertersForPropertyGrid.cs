/*
 * Type converters for editing numbers in a property grid. Each parses the typed value and checks
 * it against limits taken from an attribute, from other properties of the edited object, or from
 * the sibling limit. Any failure inside the try is stored instead of thrown, and the property's
 * current value is returned, so the grid keeps the old value. A caller collects the stored error
 * through IExceptionInterceptor.Release. Release swaps the error for null atomically, so each
 * error is handed out once.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InputOutputModule.ElementProperties;
using Jalmenex.InputOutputModule.Properties;
using Jalmenex.InputOutputModule.Validators;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Attributes;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.InputOutputModule
{
    internal sealed class Int32ValueConverter : TypeConverter, IExceptionInterceptor
    {
        private Exception _exception;
        
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            PropertyDescriptor prop = context.PropertyDescriptor;
            // A property without Int32RangeAttribute leaves range null. The NullReferenceException
            // from reading its limits inside the try is then stored like any validation error.
            Int32RangeAttribute range = (Int32RangeAttribute)context.PropertyDescriptor.Attributes[typeof(Int32RangeAttribute)];
            try
            {
                // IntValueValidator both converts and range-checks the value, returning the result
                // or throwing.
                return IntValueValidator.CheckAndReturnResult(value, range.MinValue, range.MaxValue);
            }
            catch (Exception ex)
            {
                // Only the latest failure is kept; an earlier error that was not yet released is
                // overwritten.
                _exception = ex;
            }

            return prop.GetValue(context.Instance);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public Exception Release()
        {
            return Interlocked.Exchange(ref _exception, null);
        }
    }
    internal sealed class FloatValueConverter : TypeConverter, IExceptionInterceptor
    {
        private Exception _exception;
        
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            PropertyDescriptor prop = context.PropertyDescriptor;
            FloatRangeAttribute range = (FloatRangeAttribute)prop.Attributes[typeof(FloatRangeAttribute)];
            try
            {
                // Commas become dots and the text is parsed with the invariant culture, so "1,5"
                // and "1.5" both give 1.5, and "1,000" gives 1.
                var val = float.Parse(value.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                FloatValueValidator.Check(val, range.MinValue, range.MaxValue);
                return val;
            }
            catch (FormatException)
            {
                // A parse failure is replaced by a FormatException whose message is
                // Resources.String27 formatted with the attribute's minimum and maximum. Range
                // errors from the validator are kept as thrown.
                _exception = new FormatException(string.Format(Resources.String27, range.MinValue,
                    range.MaxValue));
            }
            catch (Exception ex)
            {
                _exception = ex;
            }

            return prop.GetValue(context.Instance);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public Exception Release()
        {
            return Interlocked.Exchange(ref _exception, null);
        }
    }

    internal sealed class DependedFloatValueConverter : TypeConverter, IExceptionInterceptor
    {
        private Exception? _exception;

        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value)
        {
            PropertyDescriptor? prop = context.PropertyDescriptor;
            
            // The full float range is the starting point, so a parse failure, which happens before
            // the limits are resolved, reports float.MinValue and float.MaxValue in its message.
            float minValue = float.MinValue;
            float maxValue = float.MaxValue;

            try
            {
                // A null ToString result becomes an empty string, which float.Parse rejects with
                // FormatException.
                var val = float.Parse(value.ToString()?.Replace(',', '.') ?? string.Empty, NumberStyles.Any, CultureInfo.InvariantCulture);

                (float Min, float Max) range = ResolveRange(context.Instance, prop);

                // The limits are read from the edited object at edit time. For example,
                // MinProperty naming a property at 0 and MaxProperty naming one at 10 give the
                // range 0 to 10.
                minValue = range.Min;
                maxValue = range.Max;

                FloatValueValidator.Check(val, minValue, maxValue);
                
                return val;
            }
            catch (FormatException)
            {
                // A FormatException from Convert.ToSingle while reading a limit property also
                // lands here.
                _exception = new FormatException(string.Format(Resources.String27, minValue, maxValue));
            }
            catch (Exception ex)
            {
                // This also catches the InvalidOperationException from ResolveRange when the
                // attribute or a named property is missing.
                _exception = ex;
            }

            return prop?.GetValue(context.Instance);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        private static (float Min, float Max) ResolveRange(object instance, PropertyDescriptor prop)
        {
            var depAttr = (DependedFloatRangeAttribute)prop.Attributes[typeof(DependedFloatRangeAttribute)];
            if (depAttr == null)
                throw new InvalidOperationException();

            float min = ReadFloatValue(instance, depAttr.MinProperty);
            float max = ReadFloatValue(instance, depAttr.MaxProperty);

            return (min, max);
        }

        private static float ReadFloatValue(object instance, string propertyName)
        {
            // The lookup uses the runtime type and includes non-public properties, so limits may
            // be kept in private properties.
            PropertyInfo? property = instance.GetType().GetProperty(
                propertyName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
            );

            if (property == null)
                throw new InvalidOperationException();

            // Convert.ToSingle accepts any IConvertible, so an int or double limit property works
            // as well as a float one.
            return Convert.ToSingle(property.GetValue(instance));
        }

        public Exception? Release()
        {
            return Interlocked.Exchange(ref _exception, null);
        }
    }

    internal sealed class LowLimitConverter : TypeConverter, IExceptionInterceptor
    {
        private Exception _exception;

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            PropertyDescriptor prop = context.PropertyDescriptor;
            // The cast comes before the try, so an instance that is not AnaloqueInputProperties
            // throws InvalidCastException to the grid instead of storing the error.
            AnaloqueInputProperties par = (AnaloqueInputProperties)context.Instance;
            try
            {
                var val = float.Parse(value.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                // The low limit may be any value up to the current HighLimit. For example, with
                // HighLimit 20 a value of 25 fails the check and the old value is kept.
                FloatValueValidator.Check(val, float.MinValue, par.HighLimit);
                return val;
            }
            catch (FormatException)
            {
                _exception = new FormatException(string.Format(Resources.String27, float.MinValue,
                    par.HighLimit));
            }
            catch (Exception ex)
            {
                _exception = ex;
            }

            return prop.GetValue(context.Instance);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public Exception Release()
        {
            return Interlocked.Exchange(ref _exception, null);
        }
    }

    internal sealed class HighLimitConverter : TypeConverter, IExceptionInterceptor
    {
        private Exception _exception;

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            PropertyDescriptor prop = context.PropertyDescriptor;
            AnaloqueInputProperties par = (AnaloqueInputProperties)context.Instance;
            try
            {
                var val = float.Parse(value.ToString().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                // Mirrors the low limit: the value must not fall below the current LowLimit, so
                // neither limit can be edited past the other.
                FloatValueValidator.Check(val, par.LowLimit, float.MaxValue);
                return val;
            }
            catch (FormatException)
            {
                _exception = new FormatException(string.Format(Resources.String27, par.LowLimit,
                    float.MaxValue));
            }
            catch (Exception ex)
            {
                _exception = ex;
            }

            return prop.GetValue(context.Instance);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public Exception Release()
        {
            return Interlocked.Exchange(ref _exception, null);
        }
    }
}
