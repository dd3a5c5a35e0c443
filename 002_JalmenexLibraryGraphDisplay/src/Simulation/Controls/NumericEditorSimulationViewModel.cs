using System;
using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls
{
    /// <summary>
    /// Контрол освновы редактора значений IEC-типов
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class NumericEditorSimulationViewModel<T> : EditControlSimulationViewModel, IDataErrorInfo
    {
        private T _value;
        private bool _isFocused;

        /// <summary>
        /// Конструктор
        /// </summary>
        protected NumericEditorSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            // Missing properties default to five characters and to zero hidden.
            CharactersCount = Convert.ToInt32(control.GetProperty(nameof(CharactersCount))?.Value ?? 5);
            IsZeroVisible = Convert.ToBoolean(control.GetProperty(nameof(IsZeroVisible))?.Value ?? false);
        }

        /// <summary>
        /// Минимальное значение
        /// </summary>
        public T Minimum { get; init; }

        /// <summary>
        /// Максимальное значение
        /// </summary>
        public T Maximum { get; init; }

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        public string Error { get; protected set; } = string.Empty;

        /// <summary>
        /// Скрыть ли значение равное нулю при нулевом значении
        /// </summary>
        public bool IsZeroVisible { get; }

        /// <summary>
        /// Количество символов для поля ввода в пользовательском интерфейсе в режиме симуляции
        /// </summary>
        public int CharactersCount { get; }

        /// <summary>
        /// Значение
        /// </summary>
        public T Value
        {
            get => _value;
            set
            {
                // Equal or out-of-range values are dropped silently, so the host is never written
                // with a value that fails IsValid. A null value skips the equality test and goes
                // to IsValid.
                if (value?.Equals(_value) == true || !IsValid(value))
                {
                    return;
                }

                _value = value;
                // The host is written first and the flag cleared after; the next step or host
                // update sets it to true again.
                _simulationService.UpdateHostWithVariableValue(_valueVariable, value);
                IsDataApplied = false;

                Error = string.Empty;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Индикатор фокуса для поля ввода
        /// </summary>
        public override bool IsFocused
        {
            get => _isFocused;
            set
            {
                _isFocused = value;

                // On focus an already invalid stored value shows the range error at once; the
                // Value notification makes the binding query the error again.
                if (_isFocused && !IsValid(_value))
                {
                    Error = string.Format(Resources.ValueMustBeInRange, Minimum, Maximum);
                    OnPropertyChanged(nameof(Value));
                }

                // This override does not call the base setter, so base IsFocused is never raised
                // here.
                if (!_isFocused)
                {
                    IsInEditMode = false;
                }
            }
        }

        /// <summary>
        /// Индексатор
        /// </summary>
        public string this[string columnName] => Error;

        /// <summary>
        /// Изменить значение
        /// </summary>
        internal override void UpdateValue(Guid variable, object value)
        {
            // The base handles the variable first; only the value variable is converted below.
            base.UpdateValue(variable, value);

            if (variable != _valueVariable)
            {
                return;
            }

            var newValue = ConvertVariableToValue(value);

            // While the user edits, host updates do not overwrite the field, but the flag is still
            // marked applied.
            if (!IsFocused)
            {
                if (IsValid(newValue))
                {
                    // Stored directly so the host's own value is not written back to the host.
                    _value = newValue;
                    Error = string.Empty;
                    OnPropertyChanged(nameof(Value));
                }

                // The branch above skips out-of-range values; this stores them anyway so the
                // field shows the host's real value with an error.
                NotifyValueIsNotValid(newValue);
            }

            IsDataApplied = true;
        }

        /// <summary>
        /// Конвертирует значение переменной в значение таблицы
        /// </summary>
        protected abstract T ConvertVariableToValue(object value);

        /// <summary>
        /// Проверяет переменную, на попадение в диапазон
        /// </summary>
        protected abstract bool IsValid(T value);

        /// <summary>
        /// Нотифицировать, что значение переменной не валидно
        /// </summary>
        protected void NotifyValueIsNotValid(T value)
        {
            if (IsValid(value))
            {
                return;
            }

            // Writes the field directly so the invalid value is shown but not sent back to the
            // host.
            _value = value;

            Error = string.Format(Resources.ValueMustBeInRange, Minimum, Maximum);

            OnPropertyChanged(nameof(Value));
        }
    }
}
