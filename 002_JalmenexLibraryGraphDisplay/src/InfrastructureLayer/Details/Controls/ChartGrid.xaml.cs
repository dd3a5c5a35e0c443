/*
 * Exposes the settings for drawing a chart grid as WPF dependency properties. They cover
 * thickness, brush and dash pattern for major and minor lines, the line positions along each axis,
 * and a visibility switch for each of the four line groups. Every CLR property only wraps GetValue
 * and SetValue on its registered static field, so values from bindings, styles or code all pass
 * through the dependency property system and raise change notifications. Defaults come from each
 * registration's metadata and exist before the constructor loads the XAML content.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Controls;

public partial class ChartGrid
{
    /// <summary>
    /// Major-line thickness, registered as int, so fractional values cannot be stored; defaults to
    /// 1.
    /// </summary>
    public int MajorLinesThickness
    {
        get => (int)GetValue(MajorLinesThicknessProperty);
        set => SetValue(MajorLinesThicknessProperty, value);
    }

    /// <summary>
    /// Minor-line counterpart of MajorLinesThickness, also int with default 1; the two are set
    /// independently.
    /// </summary>
    public int MinorLinesThickness
    {
        get => (int)GetValue(MinorLinesThicknessProperty);
        set => SetValue(MinorLinesThicknessProperty, value);
    }

    /// <summary>
    /// The cast in the getter holds because SetValue rejects any value that is not of the
    /// registered Brush type.
    /// </summary>
    public Brush MajorLinesBrush
    {
        get => (Brush)GetValue(MajorLinesBrushProperty);
        set => SetValue(MajorLinesBrushProperty, value);
    }

    /// <summary>
    /// By default this differs from the major brush only in alpha: the same gray, half transparent.
    /// </summary>
    public Brush MinorLinesBrush
    {
        get => (Brush)GetValue(MinorLinesBrushProperty);
        set => SetValue(MinorLinesBrushProperty, value);
    }

    /// <summary>
    /// Dash length for major lines, default 3, paired with StrokeDashGap, default 1; the minor pair
    /// below has the same defaults but is set separately.
    /// </summary>
    public double StrokeDash
    {
        get => (double) GetValue(StrokeDashProperty);
        set => SetValue(StrokeDashProperty, value);
    }

    public double StrokeDashGap
    {
        get => (double) GetValue(StrokeDashGapProperty);
        set => SetValue(StrokeDashGapProperty, value);
    }

    public double MinorStrokeDash
    {
        get => (double) GetValue(MinorStrokeDashProperty);
        set => SetValue(MinorStrokeDashProperty, value);
    }

    public double MinorStrokeDashGap
    {
        get => (double) GetValue(MinorStrokeDashGapProperty);
        set => SetValue(MinorStrokeDashGapProperty, value);
    }

    /// <summary>
    /// Major-line positions along X as plain doubles; nothing here sorts or range-checks them, so
    /// order and units are whatever the caller supplies.
    /// </summary>
    public IEnumerable<double> AxisXMajorLines
    {
        get => (IEnumerable<double>) GetValue(AxisXMajorLinesProperty);
        set => SetValue(AxisXMajorLinesProperty, value);
    }

    /// <summary>
    /// The four position properties are independent, so X and Y, major and minor, may each hold a
    /// different number of lines.
    /// </summary>
    public IEnumerable<double> AxisYMajorLines
    {
        get => (IEnumerable<double>) GetValue(AxisYMajorLinesProperty);
        set => SetValue(AxisYMajorLinesProperty, value);
    }

    public IEnumerable<double> AxisXMinorLines
    {
        get => (IEnumerable<double>) GetValue(AxisXMinorLinesProperty);
        set => SetValue(AxisXMinorLinesProperty, value);
    }

    public IEnumerable<double> AxisYMinorLines
    {
        get => (IEnumerable<double>) GetValue(AxisYMinorLinesProperty);
        set => SetValue(AxisYMinorLinesProperty, value);
    }

    /// <summary>
    /// All four visibility properties default to Visible, so every line group shows until it is set
    /// to Hidden or Collapsed.
    /// </summary>
    public Visibility AxisXMajorLinesVisibility
    {
        get => (Visibility) GetValue(AxisXMajorLinesVisibilityProperty);
        set => SetValue(AxisXMajorLinesVisibilityProperty, value);
    }

    public Visibility AxisYMajorLinesVisibility
    {
        get => (Visibility) GetValue(AxisYMajorLinesVisibilityProperty);
        set => SetValue(AxisYMajorLinesVisibilityProperty, value);
    }

    public Visibility AxisXMinorLinesVisibility
    {
        get => (Visibility) GetValue(AxisXMinorLinesVisibilityProperty);
        set => SetValue(AxisXMinorLinesVisibilityProperty, value);
    }

    public Visibility AxisYMinorLinesVisibility
    {
        get => (Visibility) GetValue(AxisYMinorLinesVisibilityProperty);
        set => SetValue(AxisYMinorLinesVisibilityProperty, value);
    }

    /// <summary>
    /// Registered under nameof the CLR property, so a rename keeps the registered name in step with
    /// the wrapper that XAML and bindings resolve by name.
    /// </summary>
    public static readonly DependencyProperty MajorLinesThicknessProperty =
        DependencyProperty.Register(nameof(MajorLinesThickness),
            typeof(int), typeof(ChartGrid),
            new PropertyMetadata(1));

    public static readonly DependencyProperty MinorLinesThicknessProperty =
        DependencyProperty.Register(nameof(MinorLinesThickness),
            typeof(int), typeof(ChartGrid),
            new PropertyMetadata(1));

    /// <summary>
    /// Default major brush: opaque gray, every colour channel 128 of 255, alpha 255.
    /// </summary>
    public static readonly DependencyProperty MajorLinesBrushProperty =
        DependencyProperty.Register(nameof(MajorLinesBrush),
            typeof(Brush), typeof(ChartGrid),
            new PropertyMetadata(new SolidColorBrush(new Color()
            {
                A = 255,
                R = 128,
                G = 128,
                B = 128
            })));

    /// <summary>
    /// Same gray at alpha 128 of 255, roughly 50% opacity.
    /// </summary>
    public static readonly DependencyProperty MinorLinesBrushProperty =
        DependencyProperty.Register(nameof(MinorLinesBrush),
            typeof(Brush), typeof(ChartGrid),
            new PropertyMetadata(new SolidColorBrush(new Color()
            {
                A = 128,
                R = 128,
                G = 128,
                B = 128
            })));

    public static readonly DependencyProperty StrokeDashProperty =
        DependencyProperty.Register(nameof(StrokeDash),
            typeof(double), typeof(ChartGrid),
            new PropertyMetadata(3d));

    public static readonly DependencyProperty StrokeDashGapProperty =
        DependencyProperty.Register(nameof(StrokeDashGap),
            typeof(double), typeof(ChartGrid),
            new PropertyMetadata(1d));

    public static readonly DependencyProperty MinorStrokeDashProperty =
        DependencyProperty.Register(nameof(MinorStrokeDash),
            typeof(double), typeof(ChartGrid),
            new PropertyMetadata(3d));

    public static readonly DependencyProperty MinorStrokeDashGapProperty =
        DependencyProperty.Register(nameof(MinorStrokeDashGap),
            typeof(double), typeof(ChartGrid),
            new PropertyMetadata(1d));

    /// <summary>
    /// This default list is one object shared by every ChartGrid that leaves the property unset;
    /// assign a new collection instead of adding to the one the getter returns, or the change
    /// reaches all such grids and raises no property change.
    /// </summary>
    public static readonly DependencyProperty AxisXMajorLinesProperty =
        DependencyProperty.Register(nameof(AxisXMajorLines),
            typeof(IEnumerable<double>), typeof(ChartGrid),
            new PropertyMetadata(new List<double>()));

    public static readonly DependencyProperty AxisYMajorLinesProperty =
        DependencyProperty.Register(nameof(AxisYMajorLines),
            typeof(IEnumerable<double>), typeof(ChartGrid),
            new PropertyMetadata(new List<double>()));

    public static readonly DependencyProperty AxisXMinorLinesProperty =
        DependencyProperty.Register(nameof(AxisXMinorLines),
            typeof(IEnumerable<double>), typeof(ChartGrid),
            new PropertyMetadata(new List<double>()));

    public static readonly DependencyProperty AxisYMinorLinesProperty =
        DependencyProperty.Register(nameof(AxisYMinorLines),
            typeof(IEnumerable<double>), typeof(ChartGrid),
            new PropertyMetadata(new List<double>()));

    public static readonly DependencyProperty AxisXMajorLinesVisibilityProperty =
        DependencyProperty.Register(nameof(AxisXMajorLinesVisibility),
            typeof(Visibility), typeof(ChartGrid),
            new PropertyMetadata(Visibility.Visible));

    public static readonly DependencyProperty AxisYMajorLinesVisibilityProperty =
        DependencyProperty.Register(nameof(AxisYMajorLinesVisibility),
            typeof(Visibility), typeof(ChartGrid),
            new PropertyMetadata(Visibility.Visible));

    public static readonly DependencyProperty AxisXMinorLinesVisibilityProperty =
        DependencyProperty.Register(nameof(AxisXMinorLinesVisibility),
            typeof(Visibility), typeof(ChartGrid),
            new PropertyMetadata(Visibility.Visible));

    public static readonly DependencyProperty AxisYMinorLinesVisibilityProperty =
        DependencyProperty.Register(nameof(AxisYMinorLinesVisibility),
            typeof(Visibility), typeof(ChartGrid),
            new PropertyMetadata(Visibility.Visible));

    public ChartGrid()
    {
        // The static registrations have already set every default, so bindings in the loaded
        // markup see values from the start.
        InitializeComponent();
    }
}
