/*
 * Indicator bound to one boolean variable; it shows the "Color" colour when the value is true and
 * the "ColorFalse" colour when it is false.
 */
using System;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

public class IndicationSimulationViewModel : VariableBindedControlSimulationViewModel
{
    private readonly Color _turnedOnColor;
    private readonly Color _turnedOffColor;

    public IndicationSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService)
        : base(control, themeManager, simulationService)
    {
        _turnedOnColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("Color"));
        _turnedOffColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("ColorFalse"));
        // Starts in the true colour until the first update arrives.
        ActiveColor = _turnedOnColor;
    }

    internal override void UpdateValue(Guid variable, object value)
    {
        // The base class handles the update first; the colour changes only for the value variable.
        base.UpdateValue(variable, value);
        if (variable != ValueVariableId)
        {
            return;
        }

        bool condition = Convert.ToBoolean(value);
        // Any value that Convert.ToBoolean treats as true selects the on colour.
        ActiveColor = condition ? _turnedOnColor : _turnedOffColor;
    }
}
