/*
 * Drives a bar control during simulation from its visual model. The constructor reads its range,
 * colour and orientation once, and `UpdateValue` then turns incoming variable updates into a
 * `Value` that the view is told about.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls
{
    public class BarSimulationViewModel : VariableBindedControlSimulationViewModel
    {
        private float _value;

        public BarSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService) 
            : base(control, themeManager, simulationService)
        {
            // A missing property or a null value falls back to the default. Any other value goes
            // through `Convert.ToSingle`, so an int 10 becomes 10f.
            Minimum = Convert.ToSingle(control.GetProperty("MinValue")?.Value ?? 0.0f);
            Maximum = Convert.ToSingle(control.GetProperty("MaxValue")?.Value ?? 100.0f);

            var colorProperty = control.GetProperty("Color");
            // If the colour value is not a `BasicControlColorStyles`, the theme colour set by the
            // base constructor stays in place.
            ActiveColor = colorProperty?.Value is BasicControlColorStyles style ? style.ToColor() : ActiveColor;

            // Equal sides count as horizontal, so a 50×50 bar is horizontal and a 20×80 bar is
            // vertical.
            Orientation = Width < Height ? Orientation.Vertical : Orientation.Horizontal;
        }
        
        public float Value
        {
            get => _value;
            set
            {
                _value = value;
                RaisePropertyChanged();
            }
        }

        public float Minimum { get; }
        public float Maximum { get; }
        public Orientation Orientation { get; }
        internal override void UpdateValue(Guid variable, object value)
        {
            // The base chain gets the update first, so its own handling still applies when the
            // same variable also feeds the value.
            base.UpdateValue(variable, value);

            if (variable == _valueVariable)
            {
                // For example, an int 42 becomes 42f.
                Value = Convert.ToSingle(value);
            }
        }
    }
}
