/*
 * Numeric editor for floating-point variables with configured bounds, a precision and padding
 * worked out from the border thickness. After the bounds are read, the current value is checked
 * against them. Incoming variable values are converted through float, and the validity check
 * allows a small tolerance at both bounds. A focus-border message makes the view re-read the
 * padding.
 */
using System;
using System.Globalization;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExtensionMethods;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

public class FloatEditorSimulationViewModel : NumericEditorSimulationViewModel<double>
{
    /// <summary>
    /// Tolerance for the bound check, so values a rounding step past a bound are still accepted.
    /// </summary>
    private const float Inaccuracy = 0.000001f;
    private readonly CalculatePaddingForControlService _calculatePaddingForControlService;
    public int Precision { get; }

    public FloatEditorSimulationViewModel(
        VisualControlModel control,
        IReadOnlyThemeManager themeManager,
        ISimulationService simulationService,
        CalculatePaddingForControlService calculatePaddingForControlService)
        : base(control, themeManager, simulationService)
    {
        Minimum = GetPropertyValue<double>("MinValue");
        Maximum = GetPropertyValue<double>("MaxValue");
        Precision = GetPropertyValue<int>("Precision");

        // This must come after Minimum and Maximum are set, because the validity check reads them.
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
    /// For example, with a maximum of 10, a value of 10.0000005 passes, but 10.00001 does not.
    /// </summary>
    protected override bool IsValid(double value) =>
        value <= Maximum + Inaccuracy && value >= Minimum - Inaccuracy;

    /// <summary>
    /// The value is converted to float and then widened to double, so it carries float precision.
    /// </summary>
    protected override double ConvertVariableToValue(object value) =>
        Convert.ToSingle(value, CultureInfo.InvariantCulture);
}
