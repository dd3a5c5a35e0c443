/*
 * Builds the display data for a speedometer style. It reads the style's property values into one
 * SpeedometerProperties snapshot and hands that snapshot to a shared calculator. The calculator
 * fills the Ticks, Labels, Segments and Needle objects that the view binds to. The snapshot is
 * rebuilt and the components recalculated in the constructor and whenever style properties change;
 * one notification then tells the view that every property may have changed. Ticks and segments
 * are coloured by comparing their values with the alarm limits, using the style's default, warning
 * and critical range colours.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer;
using SpeedometerSegmentModel = Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer.SpeedometerSegmentModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using SpeedometerProperties = Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties.SpeedometerProperties;
using SpeedometerComponentProperties = Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties.SpeedometerComponentProperties;
using SpeedometerTicksProperties = Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties.SpeedometerTicksProperties;
using SpeedometerLabelsProperties = Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties.SpeedometerLabelsProperties;
using SpeedometerSegmentsProperties = Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties.SpeedometerSegmentsProperties;
using SpeedometerNeedleProperties = Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties.SpeedometerNeedleProperties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class SpeedometerStyleViewModel : ControlStyleViewModel
{
    /// <summary>
    /// Angles in degrees used when the style has no SectorBeginAngle or SectorEndAngle value. With
    /// these defaults IsLargeArc computes 135 - 225 + 360 = 270 degrees, so the arc is a large one.
    /// </summary>
    private const double DefaultSectorBeginAngle = 225;
    private const double DefaultSectorEndAngle = 135;
    private const int DefaultScaleMin = 0;
    private const int DefaultScaleMax = 100;
    /// <summary>
    /// Fallback alarm limits inside the default 0..100 scale, ordered LoLo &lt; Low &lt; High &lt;
    /// HiHi. UpdateTicksColors compares tick values against the limits in that order.
    /// </summary>
    private const int DefaultAlarmLoLoLimitation = 10;
    private const int DefaultAlarmLowLimitation = 30;
    private const int DefaultAlarmHighLimitation = 70;
    private const int DefaultAlarmHiHiLimitation = 90;
    private const int DefaultMajorTicksLengthPercent = 20;
    private const int DefaultMajorTicksCount = 11;
    private const int DefaultAdditionalTicksCount = 4;
    private const int DefaultPrecision = 0;
    private const long DefaultNeedleColor = 4278190080; // ARGB: FF000000
    private const long DefaultCriticalRangeColor = 4294901760; // ARGB: FFFF0000
    private const long DefaultWarningRangeColor = 4294934272; // ARGB: FFFF7F00
    private const long DefaultDefaultRangeColor = 4278255360; // ARGB: FF00FF00
    private const long DefaultForegroundColor = 4278190080; // ARGB: FF000000
    private const long DefaultBackgroundColor = 16777215; // ARGB: 00FFFFFF
    private const long DefaultBorderColor = 4278190080; // ARGB: FF000000

    /// <summary>
    /// These fields are static, so every instance shares one math service, calculator and sector
    /// helper. Static initialisers run in text order, so MathService must stay declared before
    /// ComponentsCalculator, which receives it; swapping the two would pass null.
    /// </summary>
    private static readonly SpeedometerComponentMathService MathService = new SpeedometerComponentMathService();

    private static readonly SpeedometerComponentsCalculator ComponentsCalculator = new SpeedometerComponentsCalculator(MathService);

    private static readonly SectorHelperService SectorHelperService = new ();

    /// <summary>
    /// Snapshot of style values taken by BuildProperties. UpdateSpeedometerComponents reads only
    /// this snapshot, so it must be rebuilt first whenever style values change.
    /// </summary>
    private SpeedometerProperties _properties;

    public SpeedometerStyleViewModel(
        string controlType,
        string displayName,
        string description,
        string imageResourceName,
        Size? defaultSize,
        IReadOnlyList<StylePropertyViewModel> properties,
        bool isApplied)
        : base(
            controlType,
            displayName,
            description,
            imageResourceName,
            defaultSize,
            properties,
            isApplied)
    {
        // The collections and the needle must exist before UpdateSpeedometerComponents, which
        // hands them to the calculator to fill. The properties are getter-only, so the view keeps
        // binding to the same instances.
        Ticks = new ObservableCollection<SpeedometerTickModel>();
        Labels = new ObservableCollection<SpeedometerLabelModel>();
        // One segment per SegmentType is created up front. The calculator receives this list
        // together with AllSegmentTypes, and UpdateSegmentsColors then picks each segment's stroke
        // by its Type.
        Segments = new ObservableCollection<SpeedometerSegmentModel>
        {
            new () { Type = SegmentType.Default },
            new () { Type = SegmentType.Low },
            new () { Type = SegmentType.High },
            new () { Type = SegmentType.LoLo },
            new () { Type = SegmentType.HiHi }
        };
        Needle = new SpeedometerNeedleModel();
        _properties = BuildProperties();
        UpdateSpeedometerComponents();
    }

    public ObservableCollection<SpeedometerTickModel> Ticks { get; }

    public ObservableCollection<SpeedometerLabelModel> Labels { get; }

    public ObservableCollection<SpeedometerSegmentModel> Segments { get; }

    public SpeedometerNeedleModel Needle { get; }

    /// <summary>
    /// The numeric value of the chosen enum member is used directly as the thickness;
    /// SectorThickness doubles it.
    /// </summary>
    public int ShapeThickness =>
        (int)FindEnumValue(nameof(ShapeThickness), SpeedometerShapeThickness.Thickness1);

    public int SectorThickness => ShapeThickness * 2;

    public Color BackgroundColor =>
        GetBackgroundColor(
            FindColorValue(nameof(BackgroundColor), DefaultBackgroundColor),
            FindBooleanValue("IsBackgroundVisible", false));

    public Color BorderColor =>
        ControlStyleViewModel.ToColor(FindColorValue(nameof(BorderColor), DefaultBorderColor));

    /// <summary>
    /// False only for the Sector template; any other template, Dial included, is not a sector, so
    /// the circle is shown.
    /// </summary>
    public bool IsCircleVisible => !IsSector || SpeedometerTemplate == SpeedometerTemplate.Dial;

    /// <summary>
    /// Centre and half-size come from the current Width and Height. BuildProperties takes the
    /// smaller half as the radius, so a 200 x 100 control gets radius 50 centred at (100, 50).
    /// </summary>
    public Point EllipseCenter => new (Width / 2, Height / 2);

    public Size ArcSize => new (Width / 2, Height / 2);

    /// <summary>
    /// Arc end points lie on the ellipse inscribed in the control and are computed by
    /// SectorHelperService from the configured angles.
    /// </summary>
    public Point ArcStartPoint => SectorHelperService.GetPointOnEllipseByAngle(SectorBeginAngle, Width, Height);

    public Point ArcEndPoint => SectorHelperService.GetPointOnEllipseByAngle(SectorEndAngle, Width, Height);

    /// <summary>
    /// Reports whether the arc sweeps more than 180 degrees. A negative end - begin difference is
    /// shifted up by 360. With the defaults 225 and 135 the difference is -90, becomes 270, and the
    /// result is true; begin 90 and end 180 give 90 and false.
    /// </summary>
    public bool IsLargeArc
    {
        get
        {
            var angle = SectorEndAngle - SectorBeginAngle;
            if (angle < 0)
            {
                angle += 360;
            }

            return angle > 180;
        }
    }

    /// <summary>
    /// The snapshot is rebuilt before the components are recalculated, and only then is the change
    /// raised. An empty property name tells WPF bindings that all properties of this object
    /// changed, so every computed getter here is re-read.
    /// </summary>
    protected override void OnStylePropertiesChanged()
    {
        _properties = BuildProperties();
        UpdateSpeedometerComponents();
        OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
    }

    /// <summary>
    /// Angles are stored as whole numbers, so configured angles are integral degrees even though
    /// they are exposed as double.
    /// </summary>
    private double SectorBeginAngle => FindLongValue(nameof(SectorBeginAngle), (long)DefaultSectorBeginAngle);

    private double SectorEndAngle => FindLongValue(nameof(SectorEndAngle), (long)DefaultSectorEndAngle);

    private SpeedometerTemplate SpeedometerTemplate =>
        FindEnumValue(nameof(SpeedometerTemplate), SpeedometerTemplate.Circle);

    private bool IsSector => SpeedometerTemplate is SpeedometerTemplate.Sector;

    /// <summary>
    /// Reads every style value once into a fresh snapshot. IsValueRangeMismatch is set when
    /// BeginScale is not below EndScale, for example 100 and 100 or 100 and 0. Ticks, segments and
    /// the needle are always marked visible; only labels follow the IsSegmentValuesVisible flag,
    /// which defaults to true.
    /// </summary>
    private SpeedometerProperties BuildProperties()
    {
        var beginScale = FindLongValue("BeginScale", DefaultScaleMin);
        var endScale = FindLongValue("EndScale", DefaultScaleMax);

        var componentProps = new SpeedometerComponentProperties
        {
            Center = EllipseCenter,
            Radius = Math.Min(ArcSize.Width, ArcSize.Height),
            BorderThickness = ShapeThickness,
            StartAngle = SectorBeginAngle,
            EndAngle = SectorEndAngle,
            MinValue = beginScale,
            MaxValue = endScale,
            IsValueRangeMismatch = beginScale >= endScale,
            IsSector = IsSector,
        };

        var ticksProps = new SpeedometerTicksProperties
        {
            LengthInPercent = FindLongValue("MajorTicksLengthPercent", DefaultMajorTicksLengthPercent),
            Thickness = (int)FindEnumValue(nameof(SpeedometerTickThickness), SpeedometerTickThickness.Thickness1),
            MajorCount = (int)FindLongValue("MajorTicksCount", DefaultMajorTicksCount),
            AdditionalCount = (int)FindLongValue("AdditionalTicksCount", DefaultAdditionalTicksCount),
            IsVisible = true,
        };

        var labelsProps = new SpeedometerLabelsProperties
        {
            FontSize = (int)FindEnumValue("FontSize", DefaultFontsSizes.Size16),
            Foreground = ControlStyleViewModel.ToColor(FindColorValue("Foreground", DefaultForegroundColor)),
            IsVisible = FindBooleanValue("IsSegmentValuesVisible", true),
            Precision = (int)FindLongValue("Precision", DefaultPrecision),
        };

        var segmentsProps = new SpeedometerSegmentsProperties
        {
            Thickness = (int)FindEnumValue(
                            nameof(SpeedometerSegmentThickness),
                            SpeedometerSegmentThickness.Thickness5),
            AlarmHiHiLimitation = FindLongValue("AlarmHiHiLimitation", DefaultAlarmHiHiLimitation),
            AlarmHighLimitation = FindLongValue("AlarmHighLimitation", DefaultAlarmHighLimitation),
            AlarmLowLimitation = FindLongValue("AlarmLowLimitation", DefaultAlarmLowLimitation),
            AlarmLoLoLimitation = FindLongValue("AlarmLoLoLimitation", DefaultAlarmLoLoLimitation),
            IsVisible = true,
        };

        var needleProps = new SpeedometerNeedleProperties
        {
            Width = (int)FindEnumValue(nameof(NeedleThickness), NeedleThickness.Thickness3),
            Foreground = ControlStyleViewModel.ToColor(FindColorValue("NeedleColor", DefaultNeedleColor)),
            IsVisible = true,
        };

        return new SpeedometerProperties(
            componentProps,
            ticksProps,
            labelsProps,
            needleProps,
            segmentsProps);
    }

    /// <summary>
    /// Labels are computed from the freshly built Ticks, and tick colours need the tick values, so
    /// both must follow UpdateTicksCollection. Segment strokes are set only after UpdateSegments,
    /// and the needle uses nothing the other steps produce.
    /// </summary>
    private void UpdateSpeedometerComponents()
    {
        ComponentsCalculator.UpdateTicksCollection(_properties, Ticks);
        ComponentsCalculator.UpdateLabels(_properties, Ticks, Labels);
        UpdateTicksColors();

        ComponentsCalculator.UpdateSegments(_properties, Segments, SpeedometerSegmentModel.AllSegmentTypes);
        UpdateSegmentsColors();

        ComponentsCalculator.UpdateNeedle(_properties, Needle);
    }

    /// <summary>
    /// Colours each tick by its value, reading the three range colours once before the loop.
    /// Critical bands are tested first, so a value that falls in both a critical and a warning
    /// range is critical. With the default limits on a 0..100 scale, 0 and 10 are critical, 20 and
    /// 30 warning, 50 default, 70 and 80 warning, and 90 and 100 critical.
    /// </summary>
    private void UpdateTicksColors()
    {
        double minValue = _properties.Component.MinValue;
        double maxValue = _properties.Component.MaxValue;
        double alarmHiHiLimitation = _properties.Segments.AlarmHiHiLimitation;
        double alarmHighLimitation = _properties.Segments.AlarmHighLimitation;
        double alarmLowLimitation = _properties.Segments.AlarmLowLimitation;
        double alarmLoLoLimitation = _properties.Segments.AlarmLoLoLimitation;

        var defaultColor = ControlStyleViewModel.ToColor(
            FindColorValue("DefaultRangeColor", DefaultDefaultRangeColor));

        var warningColor = ControlStyleViewModel.ToColor(
            FindColorValue("WarningRangeColor", DefaultWarningRangeColor));

        var criticalColor = ControlStyleViewModel.ToColor(
            FindColorValue("CriticalRangeColor", DefaultCriticalRangeColor));

        foreach (var tick in Ticks)
        {
            Color color;
            double tickValue = tick.Value;

            if (tickValue >= minValue && tickValue <= alarmLoLoLimitation)
            {
                color = criticalColor;
            }
            else if (tickValue >= alarmHiHiLimitation && tickValue <= maxValue)
            {
                color = criticalColor;
            }
            else if (tickValue > alarmLoLoLimitation && tickValue <= alarmLowLimitation)
            {
                color = warningColor;
            }
            else if (tickValue >= alarmHighLimitation && tickValue < alarmHiHiLimitation)
            {
                color = warningColor;
            }
            else
            {
                color = defaultColor;
            }

            tick.Color = color;
        }
    }

    /// <summary>
    /// Maps each segment type to a range colour from the style: Low and High use the warning
    /// colour, LoLo and HiHi the critical colour, and Default the default colour.
    /// </summary>
    private void UpdateSegmentsColors()
    {
        foreach (var segment in Segments)
        {
            Color color;
            switch (segment.Type)
            {
                case SegmentType.Default:
                    color = ControlStyleViewModel.ToColor(FindColorValue(
                        "DefaultRangeColor",
                        DefaultDefaultRangeColor));
                    break;

                case SegmentType.Low:
                case SegmentType.High:
                    color = ControlStyleViewModel.ToColor(FindColorValue(
                        "WarningRangeColor",
                        DefaultWarningRangeColor));
                    break;

                case SegmentType.LoLo:
                case SegmentType.HiHi:
                    color = ControlStyleViewModel.ToColor(FindColorValue(
                        "CriticalRangeColor",
                        DefaultCriticalRangeColor));
                    break;

                // Any other type gets the built-in default range colour rather than the colour set
                // in the style.
                default:
                    color = ControlStyleViewModel.ToColor(DefaultDefaultRangeColor);
                    break;
            }

            segment.Stroke = color;
        }
    }
}
