/*
 * Drives a simulated bar control. The constructor reads the minimum, maximum, value visibility and
 * color from the control's properties. It uses a vertical layout when the control is taller than
 * it is wide. Each incoming variable value goes through the base visibility handling first. If the
 * value belongs to the value variable, it is stored as Value and mapped to a fill step from 0 to
 * 100 in ProgressBarStep, whose setter clamps it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Jalmenex.GraphicInterfaces;
using Orientation = System.Windows.Controls.Orientation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

public class BarSimulationViewModel : VariableBindedControlSimulationViewModel
{
    private readonly double _minValue;
    private readonly double _step;
    private float _value;
    private double _progressBarStep;
    private const int DefaultPadding = 3;

    public BarSimulationViewModel(
        VisualControlModel control,
        IReadOnlyThemeManager themeManager,
        ISimulationService simulationService)
        : base(control, themeManager, simulationService)
    {
        _minValue = Convert.ToSingle(GetPropertyValue("MinValue"));
        // One hundredth of the range, which gives the bar 100 steps. For example, a minimum of 0
        // and a maximum of 50 give a step of 0.5.
        _step = (Convert.ToSingle(GetPropertyValue("MaxValue")) - _minValue) / 100;
        IsValueVisible = GetPropertyValue<bool>("ValueVisibility");
        ActiveColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("Color"));
        // A square control counts as horizontal, because the test is strictly width less than
        // height.
        Orientation = Width < Height ? Orientation.Vertical : Orientation.Horizontal;
    }

    public float Value
    {
        get => _value;
        set
        {
            _value = value;
            OnPropertyChanged();
        }
    }

    public override Thickness Padding
    {
        get
        {
            // Padding shrinks as the border grows, so the content keeps its place. A border of 1
            // gives padding 2, and a border of 3 or more gives 0.
            var thickness = DefaultPadding - BorderThickness;
            return thickness >= 0 ? new Thickness(thickness) : new Thickness(0);
        }
    }

    public Orientation Orientation { get; }

    internal override void UpdateValue(Guid variable, object value)
    {
        base.UpdateValue(variable, value);
        if (variable != ValueVariableId)
            return;

        var tempValue = Convert.ToSingle(value);
        Value = tempValue;
        // Turns the value into a percent of the range, rounded to a whole step. With a minimum of
        // 0 and a step of 0.5, a value of 20.3 gives Math.Round(40.6) = 41.
        ProgressBarStep = Math.Round((tempValue - _minValue) / _step);
    }

    public double ProgressBarStep
    {
        get => _progressBarStep;
        set
        {
            // Clamps the step to 0..100. Values above 100 become 100 and negatives become 0, so
            // out-of-range inputs pin the bar to its ends.
            _progressBarStep = value < 100 ? value : 100;
            if (_progressBarStep < 0)
                _progressBarStep = 0;

            OnPropertyChanged();
        }
    }

    public bool IsValueVisible { get; }
}
