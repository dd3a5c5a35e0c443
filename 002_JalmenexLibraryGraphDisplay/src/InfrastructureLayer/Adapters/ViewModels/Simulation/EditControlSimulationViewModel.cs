/*
 * Base for editable controls bound to a variable during simulation; it tracks focus, edit mode and
 * whether the entered data has been applied. BeginEditCommand enters edit mode, and losing focus
 * leaves it. IsDataApplied cannot be cleared while the simulation is running, and each executed
 * simulation step sets it back to true. The horizontal text alignment comes from the control's
 * property when present, otherwise from the current theme.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.General;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

public abstract class EditControlSimulationViewModel : VariableBindedControlSimulationViewModel
{
    private bool _isFocused;
    private bool _isInEditMode;

    protected EditControlSimulationViewModel(
        VisualControlModel control,
        IReadOnlyThemeManager themeManager,
        ISimulationService simulationService
    )
        : base(control, themeManager, simulationService)
    {
        // The subscription lasts as long as the simulation service holds this handler.
        SimulationService.StepExecuted += OnSimulationServiceStepExecuted;

        BasePropertyElement? horizontalAlignmentProp = control.TryGetProperty("HorizontalAlignment");
        // A control without a "HorizontalAlignment" property uses the theme's text alignment
        // instead.
        HorizontalAlignment = horizontalAlignmentProp is not null
            ? AlignmentConverter.ToHorizontalAlignment((Jalmenex.LibraryGraphDisplay.Enums.HorizontalAlignment)horizontalAlignmentProp.Value)
            : ThemeManager.CurrentTheme.HorizontalTextAlignment;

        BeginEditCommand = new RelayCommand(() => IsInEditMode = true);
    }

    public ICommand BeginEditCommand { get; }
    /// <summary>
    /// Starts as true, meaning there is no pending edit.
    /// </summary>
    private bool _isDataApplied = true;

    public virtual bool IsInEditMode
    {
        get => _isInEditMode;
        set
        {
            _isInEditMode = value;
            OnPropertyChanged();
        }
    }

    public virtual bool IsFocused
    {
        get => _isFocused;
        set
        {
            _isFocused = value;
            // Losing focus always ends edit mode, before focus itself is announced.
            if (!_isFocused)
            {
                IsInEditMode = false;
            }

            OnPropertyChanged();
        }
    }

    public bool IsDataApplied
    {
        get => _isDataApplied;
        set
        {
            if (_isDataApplied == value)
            {
                return;
            }

            // While the simulation runs the flag can only become true; attempts to set false are
            // ignored.
            if (SimulationService.IsRunning && !value)
            {
                return;
            }

            _isDataApplied = value;
            OnPropertyChanged();
        }
    }

    public Thickness TextMargin => DefaultTextMargin;
    public HorizontalAlignment HorizontalAlignment { get; }

    private void OnSimulationServiceStepExecuted(object? sender, EventArgs e)
    {
        // Each executed simulation step marks the data as applied.
        IsDataApplied = true;
    }

    public Thickness SelectedBorderWidth => new(ThemeManager.CurrentTheme.ControlSelectedBorderWidth);
}
