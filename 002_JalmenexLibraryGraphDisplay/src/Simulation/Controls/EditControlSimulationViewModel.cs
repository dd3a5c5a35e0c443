/*
 * Base view model for simulation-mode input controls, tracking edit mode, focus and whether a
 * value written to the host has been confirmed. Text alignment and foreground and background
 * colors come from the control's properties when present, and otherwise from the theme's read-only
 * styles. BeginEditCommand switches into edit mode, and losing focus switches out of it.
 * IsDataApplied starts true and derived classes may clear it, while each executed simulation step
 * sets it back to true.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.LibraryGraphDisplay.Converters;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls
{
    /// <summary>
    /// Контрол редактирования для режима симуляции
    /// </summary>
    public abstract class EditControlSimulationViewModel : VariableBindedControlSimulationViewModel
    {
        private bool _isFocused;
        private bool _isInEditMode;
        /// <summary>
        /// Starts true, so a newly created control shows no pending write.
        /// </summary>
        private bool _isDataApplied = true;
        private readonly BasePropertyElement _foregroundColor;
        private readonly BasePropertyElement _backgroundColor;

        /// <summary>
        /// Конструктор
        /// </summary>
        protected EditControlSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            // Every executed step marks the data as applied again.
            _simulationService.StepExecuted += OnSimulationServiceStepExecuted;

            var alignmentProperty = control.GetProperty(nameof(HorizontalAlignment));
            // The stored value is the domain enum, converted to the WPF alignment; without the
            // property, the theme's text alignment is used.
            HorizontalAlignment = alignmentProperty != null ?
                AlignmentConverter.ToHorizontalAlignment((DomainLayer.Enums.HorizontalAlignment)alignmentProperty.Value) :
                _themeManager.CurrentTheme.HorizontalTextAlignment;

            // Both colors are optional; null makes ForegroundColor and BackgroundColor fall back
            // to the theme's read-only colors.
            _foregroundColor = control.GetProperty("Foreground");
            _backgroundColor = control.GetProperty(nameof(BackgroundColor));

            BeginEditCommand = new RelayCommand(() =>
            {
                IsInEditMode = true;
            });
        }

        /// <summary>
        /// Команда, активирующая режим редактирования
        /// </summary>
        public ICommand BeginEditCommand { get; }

        /// <summary>
        /// Режим редактирования активен
        /// </summary>
        public virtual bool IsInEditMode
        {
            get => _isInEditMode;
            set
            {
                // No equality check: setting the same value still raises PropertyChanged.
                _isInEditMode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Поле ввода находиться в фокусе
        /// </summary>
        public virtual bool IsFocused
        {
            get => _isFocused;
            set
            {
                _isFocused = value;

                // Leaving the field always ends edit mode, and that change is announced before
                // IsFocused's own notification.
                if (!_isFocused)
                {
                    IsInEditMode = false;
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Флаг, отображает успеха перезаписи данных в хост
        /// </summary>
        public bool IsDataApplied
        {
            get => _isDataApplied;
            set
            {
                if (_isDataApplied == value)
                {
                    return;
                }

                // While the simulation runs, a request to clear the flag is ignored, so once true
                // it stays true until the simulation stops; setting it to true is always accepted.
                if (_simulationService.IsRunning && value == false)
                {
                    return;
                }

                _isDataApplied = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Отступ текста
        /// </summary>
        public override Thickness TextMargin => DefaultTextMargin;

        /// <summary>
        /// Цвет текста
        /// </summary>
        public override System.Windows.Media.Color ForegroundColor => _foregroundColor != null
            ? ((long) _foregroundColor.Value).ToMediaColor()
            : _themeManager.CurrentTheme.ControlForegroundReadonlyColor;

        /// <summary>
        /// Цвет фона
        /// </summary>
        public override System.Windows.Media.Color BackgroundColor => _backgroundColor != null
            ? ((long) _backgroundColor.Value).ToMediaColor()
            : _themeManager.CurrentTheme.ControlBackgroundReadonlyColor;

        /// <summary>
        /// выравнивание текста по горизонтали
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get; }

        private void OnSimulationServiceStepExecuted(object sender, EventArgs e)
        {
            IsDataApplied = true;
        }

        /// <summary>
        /// Толщина границ
        /// </summary>
        public Thickness SelectedBorderWidth =>
            new Thickness(_themeManager.CurrentTheme.ControlSelectedBorderWidth);
    }
}
