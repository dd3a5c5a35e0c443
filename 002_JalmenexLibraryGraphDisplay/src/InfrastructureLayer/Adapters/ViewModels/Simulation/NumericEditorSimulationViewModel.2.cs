/*
 * Provides the shared logic of numeric editors in simulation: subclasses supply the conversion of
 * host values and the range check, while this class keeps the value, the range error text and the
 * focus handling. User edits go through Value, which drops equal or out-of-range input and
 * otherwise sends the value to the host and marks the data as not applied. Host updates go through
 * UpdateValue and change the value only while the editor is unfocused. Error is reported through
 * IDataErrorInfo.
 */
using System;
using System.ComponentModel;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Simulation;
using static System.String;
using Resources = Jalmenex.LibraryGraphDisplay.Properties.Resources;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    public abstract class NumericEditorSimulationViewModel<T> : EditControlSimulationViewModel, IDataErrorInfo
    {
        private bool _isFocused;
        private T _value;

        public string Error { get; protected set; } = Empty;

        public T Value
        {
            get => _value;
            set
            {
                // A null value never counts as equal, so it reaches IsValid; rejected input leaves
                // both the value and Error unchanged.
                if ((value?.Equals(_value) ?? false) || !IsValid(value))
                {
                    return;
                }

                _value = value;
                SimulationService.UpdateHostWithVariableValue(ValueVariableId, value);
                IsDataApplied = false;
                Error = Empty;
                OnPropertyChanged();
            }
        }

        public override bool IsFocused
        {
            get => _isFocused;
            set
            {
                _isFocused = value;
                // Gaining focus while the stored value is out of range sets the range message
                // built from Minimum and Maximum and raises Value again, so bindings read the
                // error.
                if (_isFocused && !IsValid(_value))
                {
                    Error = String.Format(Resources.ValueMustBeInRange, Minimum, Maximum);
                    OnPropertyChanged(nameof(Value));
                }

                // Losing focus always leaves edit mode.
                if (!_isFocused)
                {
                    IsInEditMode = false;
                }
            }
        }

        public T Minimum { get; init; }

        public T Maximum { get; init; }

        public bool IsZeroVisible { get; }

        public int CharactersCount { get; }

        protected NumericEditorSimulationViewModel(VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            // A missing property falls back to 5 characters and no zero display.
            CharactersCount = Convert.ToInt32(control.TryGetProperty("CharactersCount")?.Value ?? 5);
            IsZeroVisible = Convert.ToBoolean(control.TryGetProperty("IsZeroVisible")?.Value ?? false);
        }

        /// <summary>
        /// The same Error text is returned for every column name.
        /// </summary>
        public string this[string columnName] => Error;

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);

            if (variable != ValueVariableId)
            {
                return;
            }

            var newValue = ConvertVariableToValue(value);

            // While focused the host value is not stored at all, but IsDataApplied is still set
            // below.
            if (!IsFocused)
            {
                if (IsValid(newValue))
                {
                    // Stored directly so the host's own value is not written back to the host.
                    _value = newValue;
                    Error = Empty;
                    OnPropertyChanged(nameof(Value));
                }

                // An out-of-range value is stored here directly with the error.
                NotifyValueIsNotValid(newValue);
            }

            IsDataApplied = true;
        }

        protected abstract T ConvertVariableToValue(object value);

        /// <summary>
        /// Stores an out-of-range value without the range check and sets the error, so the view
        /// shows what the host sent together with the message; a valid value does nothing here.
        /// </summary>
        protected void NotifyValueIsNotValid(T value)
        {
            if (IsValid(value))
            {
                return;
            }

            _value = value;
            Error = String.Format(Resources.ValueMustBeInRange, Minimum, Maximum);
            OnPropertyChanged("Value");
        }

        protected abstract bool IsValid(T value);
    }
}
