/*
 * Backs one numeric parameter cell in simulation, with a value checked by conversion and range
 * rules that subclasses supply. Display settings come from the owning control's properties once at
 * construction, and the cell height is computed from the font size and the edit border. Edits
 * through Value go straight to the host, while host updates through UpdateValue apply only outside
 * edit mode. Edit mode, entered by BeginEditCommand and reading false here for read-only cells,
 * swaps part of the horizontal padding for a border of the same width.
 */
using System;
using System.Windows;
using System.Windows.Input;
using static System.String;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Resources = Jalmenex.LibraryGraphDisplay.Properties.Resources;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    internal abstract class NumericParameterSimulationViewModel<T> : BaseParameterSimulationViewModel
    {
        private readonly int _selectionBorderThickness;
        private readonly ISimulationService _simulationService;
        private readonly Guid _valueVariableId;
        private T _value;
        private bool _isInEditMode;
        private bool _isSelected;

        protected NumericParameterSimulationViewModel(Parameter parameter,
            IPropertyProvider controlModel,
            ISimulationService simulationService,
            CalculateHeightForControlWithTextService calculateMinHeightService)
            : base(parameter)
        {
            _simulationService = simulationService;
            // Only updates for this variable id are handled; UpdateValue returns at once for any
            // other id.
            _valueVariableId = parameter.Variable.Id;

            BasePropertyElement fontSizeProperty = controlModel.GetProperty("FontSize");
            BasePropertyElement isReadOnlyProperty = controlModel.GetProperty("ReadOnly");
            BasePropertyElement colorProperty = controlModel.GetProperty("Foreground");
            BasePropertyElement editedCellBorderColorProperty = controlModel.GetProperty("EditedCellBorderColor");
            BasePropertyElement editedCellBorderThickness = controlModel.GetProperty("EditedCellBorderThickness");

            FontSize = Convert.ToInt32(fontSizeProperty.Value);
            // These casts unbox and need the stored values to be exactly bool and long, while font
            // size and border thickness go through Convert.
            IsReadOnly = (bool)isReadOnlyProperty.Value;
            ForegroundColor = ColorsConverter.ToMediaColor((long)colorProperty.Value);
            BorderColor = ColorsConverter.ToMediaColor((long)editedCellBorderColorProperty.Value);
            _selectionBorderThickness = Convert.ToInt32(editedCellBorderThickness.Value);
            IsZeroVisible = parameter.ShowZero;
            // A parameter without a character count fails construction with
            // InvalidOperationException.
            CharactersCount = parameter.CharactersCount ?? throw new InvalidOperationException();
            BeginEditCommand = new RelayCommand(() =>
            {
                IsInEditMode = true;
            });

            // Height is computed once, from the font size, the edit border thickness and a
            // Thickness of 2.
            Height = calculateMinHeightService.CalculateHeight(FontSize, _selectionBorderThickness, new Thickness(2));
        }

        public T Value
        {
            get => _value;
            set
            {
                // Equal or out-of-range input is ignored without setting Error; a null value is
                // never treated as equal.
                if ((value?.Equals(_value) ?? false) || !IsValid(value))
                {
                    return;
                }

                _value = value;
                _simulationService.UpdateHostWithVariableValue(_valueVariableId, value);
                Error = Empty;
                OnPropertyChanged();
            }
        }

        public T Minimum { get; init; }

        public T Maximum { get; init; }

        public string this[string columnName] => Error;

        public string Error { get; protected set; } = Empty;

        public int FontSize { get; }

        public bool IsReadOnly { get; }

        public Color ForegroundColor { get; }

        public Color BorderColor { get; }

        /// <summary>
        /// Border plus padding keeps the same horizontal width: with a thickness of 3 the cell has
        /// no border and padding (5, 2, 5, 2) outside edit mode, and a border of 3 with padding 2
        /// inside it.
        /// </summary>
        public int BorderThickness => IsInEditMode ? _selectionBorderThickness : 0;

        public Thickness Padding => IsInEditMode ? new Thickness(2) : new Thickness(2 + _selectionBorderThickness, 2, 2 + _selectionBorderThickness, 2);

        public double Height { get; }

        public bool IsZeroVisible { get; }

        public int CharactersCount { get; }

        public ICommand BeginEditCommand { get; }

        public virtual bool IsInEditMode
        {
            // A read-only cell reads false whatever was set, so it never shows the edit border.
            get => !IsReadOnly && _isInEditMode;
            set
            {
                // Notifications are raised on every set, including for BorderThickness and
                // Padding, which depend on this property.
                _isInEditMode = value;
                OnPropertyChanged();
                OnPropertyChanged("BorderThickness");
                OnPropertyChanged("Padding");
            }
        }

        public override void UpdateValue(Guid variableId, object value)
        {
            if (variableId != _valueVariableId)
            {
                return;
            }

            var newValue = ConvertVariableToValue(value);

            // In edit mode host values are not stored; outside it a valid value is stored, and an
            // invalid one is stored with the range error by NotifyValueIsNotValid.
            if (!IsInEditMode)
            {
                if (IsValid(newValue))
                {
                    // Stored directly so the host's own value is not written back to the host.
                    _value = newValue;
                    Error = Empty;
                    OnPropertyChanged(nameof(Value));
                }

                NotifyValueIsNotValid(newValue);
            }
        }

        protected abstract T ConvertVariableToValue(object value);

        protected void NotifyValueIsNotValid(T value)
        {
            if (IsValid(value))
            {
                return;
            }

            // The out-of-range value is kept as the host sent it, with the message built from
            // Minimum and Maximum.
            _value = value;
            Error = Format(Resources.ValueMustBeInRange, Minimum, Maximum);
            OnPropertyChanged("Value");
        }

        protected abstract bool IsValid(T value);

        public override bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged();
            }
        }
    }
}
