/*
 * Computes toggle-switch geometry from the control's font size and edited-cell border thickness.
 * All sizes derive from Height, and a change to either property raises change notifications for
 * every derived value until CleanUp detaches the handlers.
 */
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal sealed class BooleanParameterViewModel : BaseParameterViewModel
{
    private readonly CalculateHeightForControlWithTextService _calculateMinHeightService;
    private readonly BasePropertyElement _borderThicknessProperty;
    private readonly BasePropertyElement _fontSize;

    public BooleanParameterViewModel(string name, string measuringUnit, IPropertyProvider controlModel,
        CalculateHeightForControlWithTextService calculateMinHeightService)
        : base(name, measuringUnit)
    {
        _calculateMinHeightService = calculateMinHeightService;
        // The track and thumb colors are fixed and do not follow any property.
        BackgroundColor = Color.FromRgb(192, 192, 192);
        ThumbColor = Color.FromRgb(42, 140, 121);
        _borderThicknessProperty = controlModel.GetProperty("EditedCellBorderThickness");
        _fontSize = controlModel.GetProperty("FontSize");
        _borderThicknessProperty.ValueChanged += OnPropertyChanged;
        _fontSize.ValueChanged += OnPropertyChanged;
    }

    private int BorderThickness => System.Convert.ToInt32(_borderThicknessProperty.Value);
    public Color BackgroundColor { get; }
    public Color ThumbColor { get; }

    /// <summary>
    /// Height comes from the font size, border thickness and a uniform 2-unit thickness.
    /// </summary>
    public double Height =>
        _calculateMinHeightService.CalculateHeight(System.Convert.ToInt32(_fontSize.Value),
            BorderThickness, new Thickness(2));

    /// <summary>
    /// Example: Height 20 and border 1 give Width 40, CornerRadius 10, ThumbMargin 20/10 + 1 = 3
    /// and ThumbDiameter 20 - 6 = 14.
    /// </summary>
    public double Width => Height * 2;
    public long CornerRadius => (long) (Height / 2);
    public double ThumbMargin => Height / 10 + BorderThickness;
    public double ThumbDiameter => Height - 2 * ThumbMargin;

    private void OnPropertyChanged(object? sender, PropertyValueEventArgs e)
    {
        // Every value built from Height is refreshed, because all of them change together.
        OnPropertyChanged(nameof(Height));
        OnPropertyChanged(nameof(Width));
        OnPropertyChanged(nameof(CornerRadius));
        OnPropertyChanged(nameof(ThumbMargin));
        OnPropertyChanged(nameof(ThumbDiameter));
    }

    public override void CleanUp()
    {
        _borderThicknessProperty.ValueChanged -= OnPropertyChanged;
        _fontSize.ValueChanged -= OnPropertyChanged;
    }
}
