/*
 * Wraps a Parameter entity for grid editing, moving values between the parameter's stored strings
 * and the strings shown to the user. The constructor gets converters from the factory, then parses
 * the value, the min and max attributes (falling back to the type limits) and the register
 * attribute into cached objects. Setters first run the validators registered under their property
 * names, write back to the Parameter only on success, and always raise change notifications. The
 * class implements ITypeDescriptorContext so that it can pass itself to the display converter when
 * asking for the standard value list.
 */
using MVP;
using Jalmenex.ContainersVer2Module.PresentationLayer;
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.Interfaces;
using Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ExternalInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer
{
    /// <summary>
    /// Вьюмодель для представления параметра разбиения и значений параметра в виде строк
    /// </summary>
    public sealed class ParameterViewModel : BaseViewModelWithValidation,ITypeDescriptorContext
    {
        private readonly Parameter _parameter;
        /// <summary>
        /// Maps between the stored value-string format and an object; the display converter below
        /// maps between that same object and what the user sees.
        /// </summary>
        private readonly TypeConverter _valueTypeConverter;
        private readonly TypeConverter _displayTypeConverter;
        private readonly TypeConverter _parameterNameConverter;
        /// <summary>
        /// Cached min, max and current value are all parsed by the value converter, so
        /// ValidateValue can compare them with Comparer.Default only if the display converter
        /// yields objects of a comparable type.
        /// </summary>
        private object _minValue;
        private object _maxValue;
        private object _value;

        private readonly TypeConverter _registerTypeConverter;
        private readonly object _register;
        private readonly string _unit;
       
        
        /// <summary>
        /// Строка, описывающая параметр
        /// </summary>
        public string Name
        {
            get
            {
               return _parameter.DisplayName;
            }
        }
                                                     
        /// <summary>
        /// Возвращает и задает строку Имя а так же возвращает единицу измерения
        /// (Если это возможно)
        /// </summary>         
        [MultilingualDisplayName("NameString")]
        public string UnitName
        {
            get 
            {
                // Example: DisplayName "Pressure" with unit "bar" gives "Pressure, bar". The
                // setter stores only the validated name, so the unit is never written into
                // DisplayName.
                return string.IsNullOrEmpty(_unit) ? _parameter.DisplayName : _parameter.DisplayName + ", " + _unit;
            }
            set
            {
                // Runs ValidateName, registered in the constructor. On failure DisplayName is left
                // unchanged, but the notification still fires so the grid rereads the getter and
                // drops the rejected text.
                var validationResult=ValidateWithResult(value, "UnitName");
                if (validationResult.Success)
                    _parameter.DisplayName = (string)validationResult.CorrectValue;
                OnPropertyChanged("UnitName");
            }
        }

        /// <summary>
        /// Значение параметра в виде строки
        /// </summary>
        [MultilingualDisplayName("ValueString")]
        public string Value
        {
            get 
            {
                return (string)_displayTypeConverter.ConvertTo(_value, typeof(string));
            }
            set
            {
                var validationResult = ValidateWithResult(value, "Value");
                // CorrectValue is stored even on failure, where ValidateValue returns the raw
                // input, so the grid keeps showing what was typed while the Parameter keeps its
                // previous value.
                _value = validationResult.CorrectValue;
                if (validationResult.Success)
                    _parameter.Value = (string)_valueTypeConverter.ConvertTo(_value, typeof(string));
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Минимальное значение параметра в виде строки, если такового нет, то пустая строка
        /// </summary>
        [Browsable(false)]
        public string MinValueAsString
        {
            get 
            {
                return (string)_displayTypeConverter.ConvertTo(_minValue, typeof(string));
            }
            set 
            {
                // Like the maximum setter, this stores the value in value format and updates the
                // cached _minValue; a missing minimum falls back to the type limit.
                var obj = _displayTypeConverter.ConvertFrom(value);
                _parameter.SetAttributeValue("M0x07", obj == null ? null : (string)_valueTypeConverter.ConvertTo(obj, typeof(string)));
                _minValue = obj ?? _valueTypeConverter.ConvertFromStringOrDefault(null, _parameter.GetTypeMinValue());
            }
        }

        /// <summary>
        /// Максимальное значение параметра в виде строки, если такового нет, 
        /// то максимальное значение возможное для данного типа параметра
        /// </summary>
        [Browsable(false)]
        public string MaxValueAsString 
        {
            get 
            {
                // If display conversion gives null, the cached object's own ToString is shown
                // instead.
                return (string)_displayTypeConverter.ConvertTo(_maxValue, typeof(string))??_maxValue.ToString();
            }
            set
            {
                // A null parse result throws here, unlike the minimum setter, where null clears
                // the attribute and resets to the type minimum.
                var obj = _displayTypeConverter.ConvertFrom(value) ?? throw new InvalidOperationException();
                _parameter.SetAttributeValue("M0x08", (string)_valueTypeConverter.ConvertTo(obj,typeof(string)));
                _maxValue = obj;
            }
        }

        /// <summary>
        /// Адрес регистра в МОДБАС в десятеричном формате
        /// </summary>
        [Browsable(false)]
        public string ModbusRegister
        {
            get
            {
                // The register is parsed through a uint-based converter;
                // GetAttributesFormattedText leaves out the register line when this string is
                // empty.
                return (string)_registerTypeConverter.ConvertTo(_register, typeof(string));
            }
            set { }
        }


        public ParameterViewModel(Parameter parameter, IParameterTypeConverterFactory typeConverterFactory,string unit=null)
        {
            if (typeConverterFactory == null)
                throw new ArgumentNullException("typeConverterFactory");

            _parameter = parameter;
            _unit = unit;
            _parameterNameConverter = typeConverterFactory.GetTypeConverter(new DataType(typeof(string)), parameter);
            _registerTypeConverter = new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(uint)));
            _valueTypeConverter = typeConverterFactory.GetTypeConverter(parameter.ValueType, parameter);
            _displayTypeConverter = typeConverterFactory.GetTypeConverter(parameter.DisplayType, parameter);
            // Any converter failure is rethrown as ArgumentException, with the parameter's
            // ToString as the parameter name and the original as the inner exception, so callers
            // can tell which parameter could not be loaded.
            try
            {
                _value = _valueTypeConverter.ConvertFrom(parameter.Value);
                _maxValue = _valueTypeConverter.ConvertFromStringOrDefault(parameter.GetAttributeValue("M0x08"),
                    parameter.GetTypeMaxValue());
                _minValue = _valueTypeConverter.ConvertFromStringOrDefault(parameter.GetAttributeValue("M0x07"),
                    parameter.GetTypeMinValue());
                _register = _registerTypeConverter.ConvertFromStringOrDefault(_parameter.GetAttributeValue("M0x03"), null);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message, parameter.ToString(), ex);
            }

            // These keys must match the strings the Value and UnitName setters pass to
            // ValidateWithResult, or the setters will not reach these validators.
            AddValidator("Value", ValidateValue);
            AddValidator("UnitName", ValidateName);
            
        }

        /// <summary>
        /// Accepts names of 1 to 124 characters after conversion through the string converter: a
        /// 125-character or empty name is rejected. Any rejection returns the current Name as
        /// CorrectValue, and any conversion exception becomes a failed result.
        /// </summary>
        public ValidationResult ValidateName(object o)
        {
            try
            {
                var obj = _parameterNameConverter.ConvertFrom(o);
                var length = obj.ToString().Length;
                if (length > 124)
                    return new ValidationResult(false, string.Format(ExternalInterfaces.Properties.Resources.StringLengthExceeded, 124), Name);

                if (length == 0)
                    return new ValidationResult(false, Properties.Resources.EmptyNameForbidden, Name);

                return new ValidationResult(true, null, obj);
            }
            catch (Exception ex)
            {
                return new ValidationResult(false, ex.Message, Name);
            }
        }

        /// <summary>
        /// Проверяет значение, введенное в грид
        /// </summary>
        /// <param name="o">Введенное значение</param>
        /// <returns>Возвращает true если введенное значение лежит в допустимом диапазоне. 
        /// В противном случае false</returns>
        public ValidationResult ValidateValue(object o)
        {
            try
            {
                var obj = _displayTypeConverter.ConvertFrom(o);
                if (_parameter.ValueType.Type == typeof(string))
                {
                    // Example: a type size of 16 allows at most 15 characters, since one position
                    // is kept for the terminator.
                    var length = _parameter.GetTypeSize() - 1; // Last character is null-terminating
                    if (obj.ToString().Length > length)
                        return new ValidationResult(false, string.Format(ExternalInterfaces.Properties.Resources.StringLengthExceeded, length), o);
                }
                else
                {
                    // Both bounds are inclusive: with min 0 and max 100, 100 passes and 101 fails.
                    // Comparing objects of different types throws, which the catch block below
                    // reports.
                    if (Comparer.Default.Compare(obj, _minValue) < 0 || Comparer.Default.Compare(obj, _maxValue) > 0)
                        return new ValidationResult(false,
                            string.Format(ExternalInterfaces.Properties.Resources.RangeError, MinValueAsString, MaxValueAsString), o);
                }

                return new ValidationResult(true, null, obj);
            }
            catch (Exception ex)
            {
                // GetBaseException unwraps converter wrappers. Null, index and overflow failures
                // are reported as out-of-range with the current bounds, a FormatException keeps
                // its own message, and anything else uses the outer message.
                var baseException = ex.GetBaseException();
                if (baseException is ArgumentNullException ||
                    baseException is IndexOutOfRangeException ||
                    baseException is OverflowException)
                    return new ValidationResult(false,
                        string.Format(ExternalInterfaces.Properties.Resources.RangeError, MinValueAsString, MaxValueAsString), o);

                var fEx = baseException as FormatException;
                if (fEx != null)
                    return new ValidationResult(false, fEx.Message, o);

                return new ValidationResult(false, ex.Message, o);
            }
        }

        /// <summary>
        /// Возвращает тип ячейки в которую будет вводиться значение
        /// </summary>
        /// <returns>DataGridCellEditTypeEnum</returns>
        public DataGridCellEditTypeEnum GetSupportedValueList()
        {
            // DateTime is checked first, so a DateTime display type gets a date editor even if its
            // converter also offers standard values.
            if (_parameter.DisplayType.Type == typeof(DateTime))
                return DataGridCellEditTypeEnum.DateTime;
            
            return _displayTypeConverter.GetStandardValuesSupported()
                ? DataGridCellEditTypeEnum.ValueList
                : DataGridCellEditTypeEnum.Text;
        }

        /// <summary>
        /// Возвращает список допустимых значений параметра 
        /// </summary>
        public IEnumerable<object> GetValueList()
        {
            // Passes this view model as the descriptor context; a null result becomes an empty
            // sequence.
            return _displayTypeConverter.GetStandardValues(this)?.Cast<object>() ?? Enumerable.Empty<object>();
        }

        public object GetService(Type serviceType)
        {
            throw new NotSupportedException();
        }

        public bool OnComponentChanging()
        {
            // Returning true lets any pending change go ahead.
            return true;
        }

        public void OnComponentChanged()
        {
            
        }

        public IContainer Container { get; }

        public object Instance => this;

        public PropertyDescriptor PropertyDescriptor { get; }

        public (T min, T max) GetRange<T>()
        {
            // Converts the cached bounds with Convert.ChangeType, which throws if they cannot
            // become T.
            return ((T)Convert.ChangeType(_minValue, typeof(T)), (T)Convert.ChangeType(_maxValue, typeof(T)));
        }

        public string GetAttributesFormattedText()
        {
            // The min/max block appears only when the parameter allows it; each of its lines ends
            // with a space and a newline before the register line.
            var rangeString = _parameter.DisplayMinMaxValues()
                ? $"{ContainersVer2Module.Properties.Resources.MinValue}: {MinValueAsString} "
                + $"{Environment.NewLine}{ContainersVer2Module.Properties.Resources.MaxValue}: {MaxValueAsString} "
                + $"{Environment.NewLine}" : string.Empty;

            var registerString = string.IsNullOrEmpty(ModbusRegister) ? string.Empty : $"{ContainersVer2Module.Properties.Resources.ModbusRegistr}: {ModbusRegister}";

            return rangeString + registerString;
        }
    }
}
