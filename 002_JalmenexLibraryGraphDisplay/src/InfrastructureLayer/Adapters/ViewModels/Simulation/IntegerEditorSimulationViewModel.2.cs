/*
 * Numeric editor for unsigned integer variables, with inclusive bounds read from the control's
 * properties. After the bounds are set, the current value is checked against them. The padding is
 * worked out from the border thickness, and a focus-border message makes the view re-read it.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExtensionMethods;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

public class IntegerEditorSimulationViewModel : NumericEditorSimulationViewModel<uint>
{
    private readonly CalculatePaddingForControlService _calculatePaddingForControlService;

    public IntegerEditorSimulationViewModel(
        VisualControlModel control,
        IReadOnlyThemeManager themeManager,
        ISimulationService simulationService,
        CalculatePaddingForControlService calculatePaddingForControlService)
        : base(control, themeManager, simulationService)
    {
        // Bounds are converted to uint, so negative or oversized stored values make
        // Convert.ToUInt32 throw.
        Minimum = Convert.ToUInt32(GetPropertyValue("MinValue"));
        Maximum = Convert.ToUInt32(GetPropertyValue("MaxValue"));

        // This must come after the bounds are set, because IsValid reads Minimum and Maximum.
        NotifyValueIsNotValid(Value);
        _calculatePaddingForControlService = calculatePaddingForControlService;
        Messenger.Register<FocusBorderThicknessChangedMessage>(
            this,
            (_, _) =>
            {
                OnPropertyChanged(nameof(Padding));
            }
        );
        
    }

    public override System.Windows.Thickness Padding => _calculatePaddingForControlService.CalculatePadding(BorderThickness);
    
    /// <summary>
    /// Both bounds are inclusive: with bounds 0 and 100, the value 100 is valid and 101 is not.
    /// </summary>
    protected override bool IsValid(uint value) =>
        value <= Maximum && value >= Minimum;

    /// <summary>
    /// Convert.ToUInt32 throws on negative or oversized input.
    /// </summary>
    protected override uint ConvertVariableToValue(object value) =>
        Convert.ToUInt32(value);
}
