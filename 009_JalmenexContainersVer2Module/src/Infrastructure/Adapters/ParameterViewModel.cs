/*
 * Wraps one device-container parameter for editing as a grid row. It turns the parameter's stored
 * strings into typed values and display strings through type converters taken from the catalog
 * model. It validates edits of the name and the value and pushes accepted values through the
 * updater before writing them into the parameter. It also keeps the parameter's reference to a
 * programmable relay variable in step with `BindingVariable`. The constructor resolves the
 * converters and the linked variable, then `UpdateData` fills the cached typed values. The
 * validators are registered last, so the `UnitName` and `Value` setters check input through
 * `ValidateName` and `ValidateValue`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MVP;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.Entities;
using Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.ContainersVer2Module.Properties;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.TypeConverters;
using Jalmenex.ProgrammableRelay;
using ExternalResources = Jalmenex.ExternalInterfaces.Properties.Resources;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    /// <summary>
    /// Вью модель параметра.
    /// </summary>
    public sealed class ParameterViewModel : BaseViewModelWithValidation, ITypeDescriptorContext, IServiceProvider
    {
        /// <summary>
        /// Исходный параметр.
        /// </summary>
        private readonly Parameter _parameter;

        /// <summary>
        /// Имя контейнера.
        /// </summary>
        private readonly string _containerName;

        /// <summary>
        /// Адаптер среды программируемого реле.
        /// </summary>
        private readonly ILogicContextAdapter _programRelayContextAdapter;

        /// <summary>
        /// Converts between the parameter's stored value string and a typed object (per
        /// `ValueType`), in both directions.
        /// </summary>
        private readonly TypeConverter _valueTypeConverter;

        /// <summary>
        /// Converts between the typed value and the user-facing text (per `DisplayType`); also
        /// supplies standard values for list editing.
        /// </summary>
        private readonly TypeConverter _displayTypeConverter;

        /// <summary>
        /// Raw string mapping for the name, used to read and write `_parameter.DisplayName`.
        /// </summary>
        private readonly TypeConverter _nameValueTypeConverter;

        /// <summary>
        /// Display string mapping for the name, used only by `ValidateName` to convert user input.
        /// </summary>
        private readonly TypeConverter _nameDisplayTypeConverter;

        /// <summary>
        /// Typed lower limit cached by `UpdateData` or `MinValueAsString`; `ValidateValue` compares
        /// against it, and `GetRange` and the value-list numbering use it.
        /// </summary>
        private object _minValue;

        /// <summary>
        /// Typed upper limit, cached the same way as `_minValue` and used in the same range check.
        /// </summary>
        private object _maxValue;

        /// <summary>
        /// Typed value cache that the `Value` getter formats; `UpdateData` replaces it from the
        /// parameter's stored string.
        /// </summary>
        private object _value;

        private string _name;

        /// <summary>
        /// Built from the framework's `uint` converter, so the register is handled as an unsigned
        /// number.
        /// </summary>
        private readonly TypeConverter _registerTypeConverter;

        /// <summary>
        /// Typed Modbus register, or whatever the conversion yields when the parameter has no
        /// register string.
        /// </summary>
        private object _register;
        private readonly string _unit;
        /// <summary>
        /// Never null after construction: an unbound parameter holds `EmptyVariable.Instance`,
        /// which lets the setter test `IsEmpty` without null checks.
        /// </summary>
        private IVariableDescriptor _bindingVariable;
        private readonly string _path;
        /// <summary>
        /// Applies a new value string for the parameter and device instance and reports success or
        /// a message.
        /// </summary>
        private readonly IContainerParameterUpdater _parameterValueUpdater;
        private readonly Guid _deviceInstanceUId;

        /// <inheritdoc />
        public int ParameterUId => _parameter.UniqueId;

        /// <inheritdoc />
        [Browsable(false)]
        public string Path => _path;

        /// <inheritdoc />
        [Browsable(false)]
        public string Name
        {
            get => _name;
        }

        /// <inheritdoc />
        [Browsable(false)]
        public bool ReadOnly => _parameter.CanNotWrite;

        /// <summary>
        /// Имя, может хранить в себе единицы измерения.
        /// </summary>
        [MultilingualDisplayName("NameString")]
        public string UnitName
        {
            // For example, name "Speed" with unit "rpm" shows as "Speed, rpm"; with a null or
            // empty unit only "Speed" is shown.
            get => string.IsNullOrEmpty(_unit)
                ? _name
                : $"{_name}, {_unit}";
            set
            {
                // Both the bare name and the displayed text "Name, unit" count as unchanged, so
                // confirming the displayed text does not store the unit into the name.
                if (string.Equals(value, _name, StringComparison.CurrentCulture) || string.Equals(value, UnitName, StringComparison.CurrentCulture))
                {
                    return;
                }

                // The cast relies on the validator registered for `UnitName` returning
                // `ValidationResultWithCorrectValue`, as `ValidateName` does on every path.
                var validationResult = (ValidationResultWithCorrectValue)ValidateWithResult(value);
                if (validationResult.IsSuccessful)
                {
                    // `CorrectValue` is the converted display name; it is cached and then written
                    // back to the parameter in raw form.
                    _name = (string)validationResult.CorrectValue;
                    _parameter.DisplayName = (string)_nameValueTypeConverter.ConvertTo(_name, typeof(string));
                    // Only a bound parameter tells the relay adapter about the rename, so the
                    // linked variable can follow the new name.
                    if (!Equals(_bindingVariable, EmptyVariable.Instance))
                    {
                        _programRelayContextAdapter.OnParameterNameChanged(_bindingVariable.UniqueId, _parameter);
                    }
                }

                // Raised after both successful and failed validation, so the view re-reads the
                // name in either case.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Значение параметра.
        /// </summary>
        [MultilingualDisplayName("ValueString")]
        public string Value
        {
            get => (string)_displayTypeConverter.ConvertTo(_value, typeof(string));
            set
            {
                // Runs `ValidateValue`, which converts the display text and checks the length or
                // the range.
                var resultWithValue = (ValidationResultWithCorrectValue)ValidateWithResult(value);
                if (resultWithValue.IsSuccessful)
                {
                    // The typed value is turned back into the stored string form before anything
                    // is saved.
                    var newValue = (string)_valueTypeConverter.ConvertTo(resultWithValue.CorrectValue, typeof(string));
                    // The updater is called before the parameter changes. On failure the error is
                    // attached to `Value` and neither the parameter nor `_value` is touched.
                    var result = _parameterValueUpdater.Update(newValue, _parameter.UniqueId, _deviceInstanceUId);
                    if (!result.IsSuccessful)
                    {
                        SetError(nameof(Value), result.Message);
                        return;
                    }

                    // The parameter receives the new string only after the updater accepted it.
                    _parameter.Value = newValue;
                }

                // Runs on both outcomes. After success `CorrectValue` is the typed value. After
                // failed validation `ValidateValue` hands back the original input `o`.
                _value = resultWithValue.CorrectValue;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Наименование переменной программируемого реле, к которой привязан параметр.
        /// </summary>
        [MultilingualDisplayName("BindingVariableName")]
        public IVariableDescriptor BindingVariable
        {
            get => _bindingVariable;
            set
            {
                // Reassigning the same instance does nothing, so references are not removed and
                // re-added.
                if (ReferenceEquals(_bindingVariable, value))
                {
                    return;
                }

                // The old reference is released before the new variable is stored; an empty
                // variable has no reference to remove.
                if (!_bindingVariable.IsEmpty)
                {
                    _programRelayContextAdapter.RemoveVariableReference(_bindingVariable.UniqueId, _parameter.UniqueId);
                }

                _bindingVariable = value ?? throw new ArgumentNullException(nameof(value));
                if (!value.IsEmpty)
                {
                    // Registers a reading or writing reference depending on whether the parameter
                    // can be written (see `AddReferenceToVariable`).
                    AddReferenceToVariable(value.UniqueId);
                }

                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        [Browsable(false)]
        public string MinValueAsString
        {
            get => (string)_displayTypeConverter.ConvertTo(_minValue, typeof(string));
            set
            {
                // Display text is parsed to a typed limit; a null conversion result throws instead
                // of storing a missing limit.
                var valueFrom = _displayTypeConverter.ConvertFrom(value) ?? throw new InvalidOperationException();
                // The parameter keeps its limit as a stored value string, and the typed form is
                // cached for range checks; no change notification is raised here.
                _parameter.SetMinimumValue((string)_valueTypeConverter.ConvertTo(valueFrom, typeof(string)));
                _minValue = valueFrom;
            }
        }

        /// <inheritdoc />
        [Browsable(false)]
        public string MaxValueAsString
        {
            // Falls back to the limit's own `ToString()` when the display converter yields null.
            get => ((string)_displayTypeConverter.ConvertTo(_maxValue, typeof(string))) ?? _maxValue.ToString();
            set
            {
                var valueFrom = _displayTypeConverter.ConvertFrom(value) ?? throw new InvalidOperationException();
                _parameter.SetMaximumValue((string)_valueTypeConverter.ConvertTo(valueFrom, typeof(string)));
                _maxValue = valueFrom;
            }
        }

        /// <inheritdoc />
        [Browsable(false)]
        public string ModbusRegister
        {
            // Formats the cached register through the unsigned converter.
            get => (string)_registerTypeConverter.ConvertTo(_register, typeof(string));
            set
            {
            }
        }

        /// <summary>
        /// Инициализирует вью модель параметра.
        /// </summary>
        /// <param name="parameter">Исходный параметр.</param>
        /// <param name="catalogModel">Модель родительского контейнера параметра.</param>
        /// <param name="programRelayContextAdapter">Адаптер среды программируемого реле.</param>
        /// <param name="updater">Обновитель значения параметра контейнера</param>
        /// <param name="deviceInstanceUId">Уникальный идентификатор экземпляра устройства</param>
        /// <param name="containerName">Имя контейнера</param>
        /// <param name="unit">Имя вместе с единицами.</param>
        /// <param name="value">Значение.</param>
        public ParameterViewModel(Parameter parameter, string containerName,
            ParametersCatalogModel catalogModel, ILogicContextAdapter programRelayContextAdapter,
            IContainerParameterUpdater updater, Guid deviceInstanceUId, string unit = null, string value = null)
        {
            // Only `catalogModel` is guarded, because it is dereferenced at once for the path, the
            // converters and the linked variable.
            if (catalogModel == null)
            {
                throw new ArgumentNullException(nameof(catalogModel));
            }

            _parameter = parameter;
            _containerName = containerName;
            _programRelayContextAdapter = programRelayContextAdapter;
            _parameterValueUpdater = updater;

            // Computed once, so later renames of parent catalogs do not change it.
            _path = GetPathUntilParameter(catalogModel);
            _unit = unit;

            // Both name converters use a string `DataType`, differing only in Raw versus Display
            // mapping.
            _nameValueTypeConverter = catalogModel.GetTypeConverter(
                new DataType(typeof(string), MappingTypeEnum.Raw), parameter);
            _nameDisplayTypeConverter = catalogModel.GetTypeConverter(
                new DataType(typeof(string), MappingTypeEnum.Display), parameter);
            _registerTypeConverter = new UnsignedStringConverter(TypeDescriptor.GetConverter(typeof(uint)));
            // Value and display converters come from the parameter's own value type and display
            // type.
            _valueTypeConverter = catalogModel.GetTypeConverter(parameter.ValueType, parameter);
            _displayTypeConverter = catalogModel.GetTypeConverter(parameter.DisplayType, parameter);
            // Looks up an existing link using the catalog model's `DeviceInstanceUId` rather than
            // the `deviceInstanceUId` argument; no link gives `EmptyVariable.Instance`.
            _bindingVariable =
                programRelayContextAdapter.GetLinkedVariableByParameterId(catalogModel.DeviceInstanceUId,
                    parameter.UniqueId) ?? EmptyVariable.Instance;
            _deviceInstanceUId = deviceInstanceUId;
            // `UpdateData` immediately overwrites this with the value converted from
            // `_parameter.Value`.
            _value = value;
            try
            {
                // Any conversion failure while loading is rethrown as `ArgumentException` named
                // after the parameter, with the original as the inner exception.
                UpdateData();
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message, parameter.ToString(), e);
            }

            // Registered after `UpdateData`, so validation always sees the cached min and max.
            AddValidator(nameof(Value), ValidateValue);
            AddValidator(nameof(UnitName), ValidateName);
        }

        /// <summary>
        /// Обновляет данные на форме в соответствии с данными на контроллере.
        /// </summary>
        public void UpdateData()
        {
            // Each cached field is refreshed and then announced, so bound views re-read the
            // converted text.
            _value = _valueTypeConverter.ConvertFrom(_parameter.Value);
            OnPropertyChanged(nameof(Value));
            _name = (string)_nameValueTypeConverter.ConvertFrom(_parameter.DisplayName);
            OnPropertyChanged(nameof(Name));
            // `_parameter.GetTypeMaxValue()` is passed as the fallback for the stored maximum
            // string.
            _maxValue = _valueTypeConverter.ConvertFromStringOrDefault(_parameter.GetMaximumValue(),
                _parameter.GetTypeMaxValue());
            OnPropertyChanged(nameof(MaxValueAsString));
            // `_parameter.GetTypeMinValue()` is passed as the fallback for the stored minimum
            // string.
            _minValue = _valueTypeConverter.ConvertFromStringOrDefault(_parameter.GetMinimumValue(),
                _parameter.GetTypeMinValue());
            OnPropertyChanged(nameof(MinValueAsString));
            // The fallback is null, so the register cache can end up null.
            _register = _registerTypeConverter.ConvertFromStringOrDefault(_parameter.GetModbusRegister(), null);
            OnPropertyChanged(nameof(ModbusRegister));
        }

        /// <summary>
        /// Проверяет корректность значения имени.
        /// </summary>
        /// <param name="o">Проверяемый объект.</param>
        /// <returns>Объект, содержащий результат проверки.</returns>
        public ValidationResult ValidateName(object o)
        {
            try
            {
                // On failure the result carries the current `Name`, so the `UnitName` setter keeps
                // the old name.
                var convertedValue = _nameDisplayTypeConverter.ConvertFrom(o);
                var nameLength = convertedValue.ToString().Length;
                // For example, a 125-character name is rejected and a 124-character one passes.
                if (nameLength > 124)
                {
                    return new ValidationResultWithCorrectValue(false, Name,
                        string.Format(ExternalResources.StringLengthExceeded, 124));
                }

                // An empty name, for instance "" after conversion, is refused with its own
                // message.
                if (nameLength == 0)
                {
                    return new ValidationResultWithCorrectValue(false, Name,
                        Resources.EmptyNameForbidden);
                }

                return new ValidationResultWithCorrectValue(true, convertedValue);
            }
            catch (Exception e)
            {
                // Conversion errors become a failed result carrying the converter's message
                // instead of propagating to the setter.
                return new ValidationResultWithCorrectValue(false, Name, e.Message);
            }
        }

        /// <summary>
        /// Проверяет корректность значения параметра.
        /// </summary>
        /// <param name="o">Проверяемый объект.</param>
        /// <returns>Объект, содержащий результат проверки.</returns>
        public ValidationResult ValidateValue(object o)
        {
            try
            {
                // A null conversion result would throw at `ToString` or pass to `Comparer`; in
                // both cases the catch below maps it.
                var convertedValue = _displayTypeConverter.ConvertFrom(o);
                if (_parameter.ValueType.Type == typeof(string))
                {
                    // String parameters are limited by type size minus one: a size of 32 allows at
                    // most 31 characters.
                    var maximumValue = _parameter.GetTypeSize() - 1;
                    if (convertedValue.ToString().Length > maximumValue)
                    {
                        return new ValidationResultWithCorrectValue(false, o,
                            string.Format(ExternalResources.StringLengthExceeded, maximumValue));
                    }
                }
                else if (Comparer.Default.Compare(convertedValue, _minValue) < 0
                         || Comparer.Default.Compare(convertedValue, _maxValue) > 0)
                {
                    return new ValidationResultWithCorrectValue(false, o,
                        string.Format(ExternalResources.RangeError, MinValueAsString, MaxValueAsString));
                }

                return new ValidationResultWithCorrectValue(true, convertedValue);
            }
            catch (Exception e)
            {
                // Converters can wrap the real cause, so the innermost exception decides the
                // message.
                var baseException = e.GetBaseException();
                switch (baseException)
                {
                    // Null, index and overflow failures are reported as the min–max range error,
                    // for example "300" for a byte parameter.
                    case ArgumentNullException _:
                    case IndexOutOfRangeException _:
                    case OverflowException _:
                        return new ValidationResultWithCorrectValue(false, o,
                            string.Format(ExternalResources.RangeError, MinValueAsString, MaxValueAsString));
                    case FormatException formatException:
                        return new ValidationResultWithCorrectValue(false, o, formatException.Message);
                    default:
                        return new ValidationResultWithCorrectValue(false, o, e.Message);
                }
            }
        }

        /// <summary>
        /// Получает тип редактирования.
        /// </summary>
        /// <returns>Тип редактирования.</returns>
        public DataGridCellEditTypeEnum GetSupportedValueList()
        {
            // `DateTime` is checked first, so a date parameter gets a date editor even if its
            // converter offers standard values.
            if (_parameter.DisplayType.Type == typeof(DateTime))
            {
                return DataGridCellEditTypeEnum.DateTime;
            }

            if (!_displayTypeConverter.GetStandardValuesSupported())
            {
                return DataGridCellEditTypeEnum.Text;
            }

            return DataGridCellEditTypeEnum.ValueList;
        }

        /// <summary>
        /// Возвращает стандратный набор значений.
        /// </summary>
        /// <returns>Стандратный набор значений.</returns>
        public IEnumerable<object> GetValueList()
        {
            // Passes this object as the converter context; a null result becomes an empty
            // sequence.
            return _displayTypeConverter.GetStandardValues(this)?.Cast<object>() ?? Enumerable.Empty<object>();
        }

        /// <inheritdoc />
        public object GetService(Type serviceType) => throw new NotSupportedException();

        /// <inheritdoc />
        public bool OnComponentChanging() => true;

        /// <inheritdoc />
        public void OnComponentChanged()
        {
        }

        /// <inheritdoc />
        public IContainer Container { get; }

        /// <inheritdoc />
        public object Instance => this;

        /// <inheritdoc />
        public PropertyDescriptor PropertyDescriptor { get; }

        /// <summary>
        /// Получает диапазон типа данных.
        /// </summary>
        /// <typeparam name="T">Тип данных.</typeparam>
        /// <returns>Диапазон типа данных.</returns>
        public (T min, T max) GetRange<T>()
        {
            // Converts both cached limits with `Convert.ChangeType`. For example,
            // `GetRange<int>()` on byte limits 0 and 255 gives (0, 255).
            return ((T) Convert.ChangeType(_minValue, typeof(T)),
            (T) Convert.ChangeType(_maxValue, typeof(T)));
        }

        /// <summary>
        /// Получает текст с описанием типа параметра.
        /// </summary>
        /// <returns>Текст с описанием типа параметра.</returns>
        public string GetAttributesFormattedText()
        {
            // Numbers each standard value from the minimum. With min 1 and values Off and On the
            // text ends with "1 - Off, 2 - On".
            string GetValues()
            {
                var values = GetValueList();
                if (values.Any())
                {
                    // `Convert.ToInt32` throws if the minimum cannot be converted to `int`.
                    var minimum = Convert.ToInt32(_minValue);

                    return
                        $"{Resources.Values}:" +
                        $" \n{string.Join(", ", values.Select((v, p) => $"{p + minimum} - {v}"))}";
                }

                return string.Empty;
            }

            // Limits are listed only when the parameter says they should be displayed.
            var rangesBlock = _parameter.DisplayMinMaxValues()
                ? $"{Resources.MinValue}: {MinValueAsString} \n" +
                  $"{Resources.MaxValue}: {MaxValueAsString} \n"
                : string.Empty;
            // The register line is left out when the formatted register is null or empty.
            var registerBlock = string.IsNullOrEmpty(ModbusRegister)
                ? string.Empty
                : $"{Resources.ModbusRegister}: {ModbusRegister} \n";

            // Parts are joined in a fixed order: limits, register, then values; each line already
            // carries its own line break.
            return string.Join("",
                rangesBlock,
                registerBlock,
                GetValues()
            );
        }

        /// <summary>
        /// Проверяет, не привязан ли параметр к неподдерживаемой переменной.
        /// </summary>
        /// <returns>true, если параметр привязан к неподдерживаемой переменной, иначе false.</returns>
        public bool IsTypeNotSupportedForBinding()
        {
            const int int64Capacity = 25;
            const int int16Capacity = 16;
            // For example, an `EnumValuePointer` of size 20 is refused by the first case, while
            // size 16 or 25 falls to the second case and is accepted.
            var size = _parameter.GetTypeSize();
            switch (_parameter.DisplayType)
            {
                case { Type: var enumType } when enumType == typeof(EnumValuePointer) && size > int16Capacity
                                && size < int64Capacity:
                    return true;
                // Only these display types can be bound; every other type, such as `long`,
                // `double` or `string`, reaches the default and is refused.
                case { Type: var t } when t == typeof(byte) ||
                                          t == typeof(sbyte) ||
                                          t == typeof(EnumValuePointer) ||
                                          t == typeof(DateTime) ||
                                          t == typeof(ushort) ||
                                          t == typeof(short) ||
                                          t == typeof(uint) ||
                                          t == typeof(int) ||
                                          t == typeof(float):
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Возвращает человекочитаемое наименование типа.
        /// </summary>
        /// <returns>Наименование типа.</returns>
        public string GetTypeName()
        {
            return _parameter.GetTypeName();
        }

        /// <summary>
        /// Возвращает размер типа данных.
        /// </summary>
        /// <returns>Рaзмер типа данных.</returns>
        public string GetTypeSize()
        {
            return _parameter.GetTypeSize().ToString();
        }

        /// <summary>
        /// Получает путь до каталога, в котором под родительских и каталоги вложены в него.
        /// </summary>
        /// <param name="catalogModel">Каталог относительного параметра.</param>
        /// <returns>Путь до каталога в виде строки.</returns>
        private static string GetPathUntilParameter(ParametersCatalogModel catalogModel) =>
            string.Join("->",
                GetCatalogDisplayNamesUntilRoot(catalogModel).Where(item => !(item is null)).Reverse());

        /// <summary>
        /// Walks from the given catalog up through `ParentModelInfo`, so the parameter's own
        /// catalog comes first. A parent that is not a `ParametersCatalogModel` makes the cast
        /// throw.
        /// </summary>
        private static IEnumerable<string> GetCatalogDisplayNamesUntilRoot(ParametersCatalogModel catalogModel)
        {
            do
            {
                yield return catalogModel.Catalog.DisplayName;
            } while ((catalogModel = (ParametersCatalogModel) catalogModel.ParentModelInfo) != null);
        }

        /// <summary>
        /// добавить ссылку на переменную
        /// </summary>
        /// <param name="variableUniqueId">Уникальный идентификатор переменной.</param>
        private void AddReferenceToVariable(Guid variableUniqueId)
        {
            // A parameter with `CanNotWrite` gets a writing reference on the variable; a writable
            // one gets a reading reference.
            if (_parameter.CanNotWrite)
            {
                _programRelayContextAdapter.AddWritingReferenceToVariable(variableUniqueId, _path, _containerName,
                    _parameter);
            }
            else
            {
                _programRelayContextAdapter.AddReadingReferenceToVariable(variableUniqueId, _path, _containerName,
                    _parameter);
            }
        }
    }
}
