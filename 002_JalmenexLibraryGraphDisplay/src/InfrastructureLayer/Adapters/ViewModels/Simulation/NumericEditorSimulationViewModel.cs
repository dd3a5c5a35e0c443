namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    using System;
    using System.ComponentModel;
    using GraphicInterfaces;
    using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
    using Jalmenex.LibraryGraphDisplay.Properties;
    using Jalmenex.LibraryGraphDisplay.Simulation;

    /// <summary>
    /// Представление для редактора цифровой информации на симуляции.
    /// </summary>
    public abstract class NumericEditorSimulationViewModel<T> : EditControlSimulationViewModel, IDataErrorInfo
    {
        private bool _isFocused;
        private T _value;
        
        protected NumericEditorSimulationViewModel(
            VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            // Missing properties default to 5 characters and a hidden zero.
            CharactersCount = Convert.ToInt32(control.TryGetProperty("CharactersCount")?.Value ?? 5);
            IsZeroVisible = Convert.ToBoolean(control.TryGetProperty("IsZeroVisible")?.Value ?? false);
        }

        /// <summary>
        /// Строка с ошибкой. 
        /// </summary>
        public string Error { get; protected set; } = string.Empty;

        /// <summary>
        /// Значение.
        /// </summary>
        public new T Value
        {
            get => _value;
            set
            {
                // Equal or out-of-range values are dropped silently, so this setter never sends an
                // out-of-range value to the host.
                if ((value is not null && value.Equals(_value)) || !IsValid(value))
                {
                    return;
                }

                _value = value;
                SimulationService.UpdateHostWithVariableValue(ValueVariableId, value);
                // The edit stays unapplied until the host answers through UpdateValue.
                IsDataApplied = false;
                Error = string.Empty;
                OnPropertyChanged(nameof(Value));
            }
        }
        
        /// <summary>
        /// Проверяет, находится ли контрол в фокусе.
        /// </summary>
        public override bool IsFocused
        {
            get => _isFocused;
            set
            {
                _isFocused = value;

                if (_isFocused)
                {
                    // Re-raising Value makes the view read Error again through IDataErrorInfo.
                    if (!IsValid(_value))
                    {
                        Error = string.Format(Resources.ValueMustBeInRange, Minimum, Maximum);
                        OnPropertyChanged(nameof(Value));
                    }
                }

                // Losing focus always leaves edit mode.
                if (!_isFocused)
                {
                    IsInEditMode = false;
                }
            }
        }

        /// <summary>
        /// Минимальное значение.
        /// </summary>
        public T Minimum { get; init; }

        /// <summary>
        /// Максимальное значение.
        /// </summary>
        public T Maximum { get; init; }
        
        /// <summary>
        /// Показывать ли 0.
        /// </summary>
        public bool IsZeroVisible { get; }
        
        /// <summary>
        /// Количество символов, которые могут быть размещены в окне вывода.
        /// </summary>
        public int CharactersCount { get; }

        /// <summary>
        /// Every column reports the same Error.
        /// </summary>
        public string this[string columnName] => Error;


        /// <summary>
        /// Конвертирует значение переменной в установленный для контрола тип.
        /// </summary>
        protected abstract T ConvertVariableToValue(object value);
        
        /// <summary>
        /// Проверяет, принадлежит ли значение заданному диапазону.
        /// </summary>
        protected abstract bool IsValid(T value);

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);
            if (variable != ValueVariableId)
            {
                return;
            }

            T valueT = ConvertVariableToValue(value);
            // While focused, the host value is dropped, so the user's edit is not overwritten.
            if (!IsFocused)
            {
                if (IsValid(valueT))
                {
                    // Stored directly so the host's own value is not written back to the host.
                    _value = valueT;
                    Error = string.Empty;
                    OnPropertyChanged(nameof(Value));
                }

                // An out-of-range value is stored by NotifyValueIsNotValid below.
                NotifyValueIsNotValid(valueT);
            }

            IsDataApplied = true;
        }

        /// <summary>
        /// Оглашает, что значение вышло за границы.
        /// </summary>
        protected void NotifyValueIsNotValid(T value)
        {
            if (IsValid(value))
            {
                return;
            }

            // Stores the value past the range check and without sending it to the host, so the
            // field shows it together with the error.
            _value = value;
            Error = string.Format(Resources.ValueMustBeInRange, Minimum, Maximum);
            OnPropertyChanged(nameof(Value));
        }
    }
}
