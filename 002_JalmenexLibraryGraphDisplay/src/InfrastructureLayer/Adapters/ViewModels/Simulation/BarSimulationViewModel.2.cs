/*
 * Drives a bar-style simulation control. The constructor reads the range, colour and
 * value-visibility properties once. Each UpdateValue call for the bound value variable stores the
 * raw value and maps it onto a 0–100 step scale, which the ProgressBarStep setter clamps.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    public class BarSimulationViewModel : VariableBindedControlSimulationViewModel
    {
        private readonly double _minValue;
        private readonly double _step;

        private float _value;
        private double _progressBarStep;

        private const int DefaultPadding = 3;

        public BarSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService) : base(control, themeManager, simulationService)
        {
            _minValue = Convert.ToSingle(GetPropertyValue("MinValue"));
            // One step is a hundredth of the range, so with MinValue 0 and MaxValue 50 a step is
            // 0.5.
            _step = (Convert.ToSingle(GetPropertyValue("MaxValue")) - _minValue) / 100;

            IsValueVisible = GetPropertyValue<bool>("ValueVisibility");
            ActiveColor = ColorsConverter.ToMediaColor(GetPropertyValue<Int64>("Color"));
            // A control taller than it is wide is vertical, and a square one is horizontal.
            Orientation = (this.Width < this.Height) ? Orientation.Vertical : Orientation.Horizontal;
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

        public override System.Windows.Thickness Padding
        {
            get
            {
                // The border eats into the fixed padding: a border of 1 leaves 2, and a border of
                // 5 would leave -2, which is floored to 0.
                int padding = DefaultPadding - BorderThickness;
                return new System.Windows.Thickness(padding >= 0 ? padding : 0);
            }
        }

        public Orientation Orientation { get; }

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);
            if (variable != ValueVariableId)
                return;

            float floatValue = Convert.ToSingle(value);
            Value = floatValue;

            // A value of 12.3 in a 0–50 range gives 24.6, which rounds to 25. Results below 0 or
            // above 100 are clamped by the setter.
            ProgressBarStep = Math.Round((floatValue - _minValue) / _step);
        }

        public double ProgressBarStep
        {
            get => _progressBarStep;
            set
            {
                _progressBarStep = value < 100 ? value : 100;
                if (_progressBarStep < 0)
                    _progressBarStep = 0;
                OnPropertyChanged();
            }
        }

        public bool IsValueVisible { get; }
    }
}
