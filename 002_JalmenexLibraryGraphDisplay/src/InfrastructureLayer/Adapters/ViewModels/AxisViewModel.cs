/*
 * Provides bindable data for drawing a chart's X and Y axes: color, thickness, visibility, minimum
 * and maximum labels, tick positions, arrowheads and margins. The derived classes read the axis
 * settings from PropertyAxes on every get and cache nothing, so NotifyOnPropertyChanged must be
 * called after the settings change for bindings to pick up new values. Label margins come from the
 * font size multiplied by fixed character-size ratios. Tick positions are stored as values from 0
 * to 1. The X axis's maximum label is formatted by an injected converter, while the other labels
 * use the current culture.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Point = System.Windows.Point;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;

internal abstract class AxisViewModel : ObservableRecipient
{
    // Properties.
    public int MajorTickLength => Thickness / 2 + 5;
    /// <summary>
    /// Both tick lengths grow with the axis thickness through integer division. Thickness 4 gives a
    /// major length of 7 and a minor length of 4, and thickness 3 gives 6 and 3.
    /// </summary>
    public int MinorTickLength => Thickness / 2 + 2;
    public int TickThickness { get; } = 1;
    public ObservableCollection<double> MajorTicks { get; init; } = default!;
    public ObservableCollection<double> MinorTicks { get; init; } = default!;

    public abstract Color Color { get; }
    public abstract int Thickness { get; }
    public abstract bool IsVisible { get; }
    public abstract string Minimum { get; }
    public abstract string Maximum { get; }
    public abstract Thickness MinimumMargin { get; }
    public abstract Thickness MaximumMargin { get; }
    public abstract int FontSize { get; }
    public abstract Thickness Margin { get; }
    public abstract PointCollection ArrowPoints { get; }
    public abstract Thickness ArrowMargin { get; }
    public abstract bool AreMinorTicksVisible { get; }
    
    // Methods.
    public void NotifyOnPropertyChanged()
    {
        OnPropertyChanged(nameof(Color));
        OnPropertyChanged(nameof(Thickness));
        OnPropertyChanged(nameof(IsVisible));
        OnPropertyChanged(nameof(Minimum));
        OnPropertyChanged(nameof(Maximum));
        OnPropertyChanged(nameof(FontSize));
        OnPropertyChanged(nameof(Margin));
        OnPropertyChanged(nameof(ArrowPoints));
        OnPropertyChanged(nameof(ArrowMargin));
        OnPropertyChanged(nameof(AreMinorTicksVisible));
        OnPropertyChanged(nameof(MajorTickLength));
        OnPropertyChanged(nameof(MinorTickLength));
        OnPropertyChanged(nameof(MajorTicks));
        OnPropertyChanged(nameof(MinorTicks));
        OnPropertyChanged(nameof(MinimumMargin));
        OnPropertyChanged(nameof(MaximumMargin));
    }
}

internal sealed class AxisXViewModel : AxisViewModel
{
    /// <summary>
    /// Estimates a label's width as FontSize × 0.57 × character count.
    /// </summary>
    private const double CharacterWidthToFontSizeRatio = 0.57;
    private readonly PropertyAxes _axesProperty;
    private readonly IValueConverter<double> _timeConverter;
    /// <summary>
    /// Upper bound on how far the maximum label may extend past the right end of the axis.
    /// </summary>
    private readonly double _padding;
    
    public AxisXViewModel(PropertyAxes axesProperty, IValueConverter<double> timeConverter, double padding)
    {
        _axesProperty = axesProperty;
        _timeConverter = timeConverter;
        _padding = padding;
        MajorTicks = new ObservableCollection<double> { 0, 0.5, 1 };
        MinorTicks = new ObservableCollection<double> { 0.1, 0.2, 0.3, 0.4, 0.6, 0.7, 0.8, 0.9 };
    }

    public override Color Color => _axesProperty.AxesGroup.AxisX.Color.ToMediaColor();
    public override int Thickness => _axesProperty.AxesGroup.AxisX.ThicknessValue;
    public override bool IsVisible => _axesProperty.AxesGroup.AxisX.IsVisible;
    public override string Minimum => _axesProperty.AxesGroup.AxisX.MinValue.ToString(CultureInfo.CurrentCulture);
    public override string Maximum => _timeConverter.ConvertToString(_axesProperty.AxesGroup.AxisX.MaxValue);
    /// <summary>
    /// The negative left margin is half the estimated label width, which centres the label on the
    /// start of the axis. For example, font 12 and a one-character label give −3.42. The top margin
    /// of MajorTickLength places the label below the ticks.
    /// </summary>
    public override Thickness MinimumMargin => new(GetMinimumValueLeftMargin(), MajorTickLength, 0, 0);
    public override Thickness MaximumMargin => new(0, MajorTickLength, GetMaximumValueRightMargin(), 0);
    public override int FontSize => _axesProperty.AxesGroup.AxisX.FontSizeValue;
    /// <summary>
    /// Shifts the axis up by half its thickness.
    /// </summary>
    public override Thickness Margin => new(0, -_axesProperty.AxesGroup.AxisX.ThicknessValue / 2d, 0, 0);

    /// <summary>
    /// A triangle pointing right, 5 × Thickness long. Thickness 2 gives (0,0), (10,5), (0,10).
    /// </summary>
    public override PointCollection ArrowPoints => new()
    {
        new Point(0, 0),
        new Point(5 * Thickness, 2.5 * Thickness),
        new Point(0, 5 * Thickness)
    };

    public override Thickness ArrowMargin => new(0, -_axesProperty.AxesGroup.AxisX.ThicknessValue * 2.5, 0, 0);
    /// <summary>
    /// Minor ticks show only when the axis is visible and minor ticks are enabled.
    /// </summary>
    public override bool AreMinorTicksVisible => _axesProperty.AxesGroup.AxisX is ({ IsVisible: true } and { AreMinorTicksVisible: true });

    private double GetMinimumValueLeftMargin()
    {
        return -FontSize * CharacterWidthToFontSizeRatio * Minimum.Length / 2d;
    }

    private double GetMaximumValueRightMargin()
    {
        // Half the estimated label width, limited by the padding. Font 10 and a five-character
        // label give 14.25, so with padding 10 the margin is −10, and with padding 20 it is
        // −14.25.
        var rightMargin = FontSize * CharacterWidthToFontSizeRatio * Maximum.Length / 2d;
        return rightMargin > _padding ? -_padding : -rightMargin;
    }
}

internal sealed class AxisYViewModel : AxisViewModel
{
    /// <summary>
    /// Estimates label height as FontSize × 0.8.
    /// </summary>
    private const double CharacterHeightToFontSizeRatio = 0.8;
    private readonly PropertyAxes _axesProperty;

    public AxisYViewModel(PropertyAxes axesProperty)
    {
        _axesProperty = axesProperty;
        // All values are twelfths of the axis. Major ticks sit at 1/12, 1/2 and 11/12, and minor
        // ticks at the remaining twelfths from 0 to 1, apart from 1/12, 6/12 and 11/12.
        MajorTicks = new ObservableCollection<double> { 0.08333333333333333, 0.5, 0.9166666666666666 };
        MinorTicks = new ObservableCollection<double> { 0, 0.16666666666666666, 0.25, 0.3333333333333333, 0.4166666666666667, 0.5833333333333334, 0.6666666666666666, 0.75, 0.8333333333333334, 1 };
    }

    public override Color Color => _axesProperty.AxesGroup.AxisY.Color.ToMediaColor();
    public override int Thickness => _axesProperty.AxesGroup.AxisY.ThicknessValue;
    public override bool IsVisible => _axesProperty.AxesGroup.AxisY.IsVisible;
    public override string Minimum => _axesProperty.AxesGroup.AxisY.MinValue.ToString(CultureInfo.CurrentCulture);
    public override string Maximum => _axesProperty.AxesGroup.AxisY.MaxValue.ToString(CultureInfo.CurrentCulture);
    /// <summary>
    /// A right margin of MajorTickLength + 2 keeps the labels clear of the ticks. The negative half
    /// height centres each label on its end of the axis. Font 12 gives −4.8.
    /// </summary>
    public override Thickness MinimumMargin => new(0, 0, MajorTickLength + 2, GetMinMaxValueMargin());
    public override Thickness MaximumMargin => new(0, GetMinMaxValueMargin(), MajorTickLength + 2, 0);
    public override int FontSize => _axesProperty.AxesGroup.AxisY.FontSizeValue;
    /// <summary>
    /// The bottom offset uses the X axis thickness, while the right offset uses the Y axis
    /// thickness.
    /// </summary>
    public override Thickness Margin => new(0, 0, -_axesProperty.AxesGroup.AxisY.ThicknessValue / 2d, -_axesProperty.AxesGroup.AxisX.ThicknessValue / 2d);

    /// <summary>
    /// A triangle pointing up, 5 × Thickness wide and tall.
    /// </summary>
    public override PointCollection ArrowPoints => new()
    {
        new Point(0, 5 * Thickness),
        new Point(2.5 * Thickness, 0),
        new Point(5 * Thickness, 5 * Thickness)
    };

    public override Thickness ArrowMargin => new(0, 0, -_axesProperty.AxesGroup.AxisY.ThicknessValue * 2.5, 0);
    public override bool AreMinorTicksVisible => _axesProperty.AxesGroup.AxisY is ({ IsVisible: true } and { AreMinorTicksVisible: true });

    private double GetMinMaxValueMargin()
    {
        return -FontSize * CharacterHeightToFontSizeRatio / 2d;
    }
}
