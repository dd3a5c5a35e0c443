/*
 * Adapts a device Parameter for editing in a grid. The constructor gets two converters from the
 * factory: one for the string stored in the Parameter (ValueType) and one for the text the user
 * sees (DisplayType). It parses the current value and the min and max limits, which fall back to
 * the type's limits when attributes M0x07 and M0x08 are missing, and registers ValidateValue for
 * Value. Setting Value runs that validation and writes the stored form back to the Parameter only
 * on success. The class also serves as the ITypeDescriptorContext passed to the display converter
 * when it is asked for standard values.
 */
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.Interfaces;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.ExternalInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalmenex.ExternalInterfaces.Properties;
using Parameter = Jalmenex.DeviceContainersVer2.Entities.Parameter;

namespace Jalmenex.ContainersVer2Module.PresentationLayer
{
    public sealed class ParameterViewModel : MVP.BaseViewModelWithValidation, ITypeDescriptorContext
    {
        private readonly Parameter _parameter;
        /// <summary>
        /// Value, min and max are held as parsed objects so either converter can turn them into its
        /// own string form.
        /// </summary>
        private readonly TypeConverter _valueTypeConverter;
        private readonly TypeConverter _displayTypeConverter;
        private object _minValue;
        private object _maxValue;
        private object _value;
        private readonly TypeConverter _registerTypeConverter;
        private readonly object _register;
        public string Unit { get; set; }
        [MultilingualDisplayName("NameString")]
        public string Name => _parameter.DisplayName + (Unit != null ? ", " + Unit : null);
        [MultilingualDisplayName("ValueString")]
        public string Value
        {
            get { return (string)_displayTypeConverter.ConvertTo(_value, typeof(string)); }
            set
            {
                var validationResult = ValidateWithResult(value, nameof(Value));
                // _value takes CorrectValue whether or not validation succeeded. The Parameter's
                // stored string changes only on success.
                _value = validationResult.CorrectValue;
                if (validationResult.Success)
                {
                    _parameter.Value = (string)_valueTypeConverter.ConvertTo(_value, typeof(string));
                }
                // Raised in both cases so that bindings re-read Value and show the display form of
                // whatever _value now holds.
                OnPropertyChanged(nameof(Value));
            }
        }
        [Browsable(false)]
        public string MinValueAsString
        {
            get { return (string)_displayTypeConverter.ConvertTo(_minValue, typeof(string)); }
            set
            {
                // The display-form value is converted to the stored form before it is written back
                // to the attribute, and _minValue is updated.
                object newMinValue = _displayTypeConverter.ConvertFrom(value);
                _parameter.SetAttributeValue("M0x07",
                    (string)_valueTypeConverter.ConvertTo(newMinValue, typeof(string)));
                _minValue = newMinValue;
            }
        }
        [Browsable(false)]
        public string MaxValueAsString
        {
            // Falls back to the raw object's ToString when the display converter yields null.
            get { return (string)_displayTypeConverter.ConvertTo(_maxValue, typeof(string)) ?? _maxValue.ToString(); }
            set
            {
                object newMaxValue = _displayTypeConverter.ConvertFrom(value) ??
                                     throw new InvalidOperationException();
                _parameter.SetAttributeValue("M0x08",
                    (string)_valueTypeConverter.ConvertTo(newMaxValue, typeof(string)));
                _maxValue = newMaxValue;
            }
        }
        [Browsable(false)]
        public string ModbusRegister
        {
            get { return (string)_registerTypeConverter.ConvertTo(_register, typeof(string)); }
            set { }
        }
        public ParameterViewModel(Parameter parameter, IParameterTypeConverterFactory typeConverterFactory)
        {
            if (typeConverterFactory == null)
            {
                throw new ArgumentNullException(nameof(typeConverterFactory));
            }
            _parameter = parameter;
            // Register numbers go through UnsignedStringConverter wrapping the uint converter.
            // Null is passed as the default when the M0x03 attribute is missing.
            _registerTypeConverter = new DomainLayer.TypeConverters.UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(uint)));
            _valueTypeConverter = typeConverterFactory.GetTypeConverter(parameter.ValueType, parameter);
            _displayTypeConverter = typeConverterFactory.GetTypeConverter(parameter.DisplayType, parameter);
            // Any parse failure during construction is rethrown as an ArgumentException carrying
            // the original message, with parameter.ToString() as the parameter name.
            try
            {
                _value = _valueTypeConverter.ConvertFrom(parameter.Value);
                _maxValue = _valueTypeConverter.ConvertFromStringOrDefault(parameter.GetAttributeValue("M0x08"), parameter.GetTypeMaxValue());
                _minValue = _valueTypeConverter.ConvertFromStringOrDefault(parameter.GetAttributeValue("M0x07"), parameter.GetTypeMinValue());
                _register = _registerTypeConverter.ConvertFromStringOrDefault(_parameter.GetAttributeValue("M0x03"), null);
            }
            catch (Exception exception)
            {
                throw new ArgumentException(exception.Message, parameter.ToString());
            }
            // Registers ValidateValue under the key "Value", the name a grid column bound to this
            // property supplies to GetValidator.
            AddValidator(nameof(Value), ValidateValue);
        }
        public ValidationResult ValidateValue(object o)
        {
            try
            {
                var result = _displayTypeConverter.ConvertFrom(o);
                // The parsed display value is compared against the stored-form limits. For
                // example, with min 0 and max 100, input "150" fails with a RangeError message
                // showing both bounds.
                if (Comparer.Default.Compare(result, _minValue) < 0 ||
                    Comparer.Default.Compare(result, _maxValue) > 0)
                {
                    return new ValidationResult(false, string.Format(Resources.RangeError, MinValueAsString, MaxValueAsString), o);
                }
                // On success the parsed object, not the input text, becomes CorrectValue.
                return new ValidationResult(true, null, result);
            }
            catch (Exception exception)
            {
                // The innermost exception decides the message. Null, index and overflow errors are
                // reported as out of range, and format errors use their own message. Anything else
                // uses the outer exception's message.
                var baseException = exception.GetBaseException();
                if (baseException != null)
                {
                    if (baseException is ArgumentNullException || baseException is IndexOutOfRangeException ||
                        baseException is OverflowException)
                    {
                        return new ValidationResult(false, string.Format(Resources.RangeError, MinValueAsString, MaxValueAsString), o);
                    }
                    var formatException = baseException as FormatException;
                    if (formatException != null)
                    {
                        return new ValidationResult(false, formatException.Message, o);
                    }
                }
                return new ValidationResult(false, exception.Message, o);
            }
        }
        public bool GetSupportedValueList()
        {
            return _displayTypeConverter.GetStandardValuesSupported();
        }
        public IEnumerable<object> GetValueList()
        {
            // This instance is passed as the context. A null result from the converter becomes an
            // empty sequence.
            return _displayTypeConverter.GetStandardValues(this)?.Cast<object>() ??
                   Enumerable.Empty<object>();
        }
        public object GetService(Type serviceType)
        {
            throw new NotSupportedException();
        }
        public bool OnComponentChanging()
        {
            return true;
        }
        public void OnComponentChanged()
        {
        }
        public IContainer Container { get; }
        public object Instance => this;
        public PropertyDescriptor PropertyDescriptor { get; }
        public (T, T) GetRange<T>()
        {
            // Both limits are converted with Convert.ChangeType. For example, GetRange<double>()
            // with min stored as int 0 yields 0.0 as the first item, and a limit that cannot be
            // converted to T throws.
            return ((T)Convert.ChangeType(_minValue, typeof(T)), (T)Convert.ChangeType(_maxValue, typeof(T)));
        }
    }
}
