/*
 * Drives an editable speedometer gauge drawn on an ellipse. Editor property elements are looked up
 * by name, and their change events update a shared SpeedometerProperties snapshot, after which
 * SpeedometerComponentsCalculator rebuilds the observable ticks, labels, segments and needle.
 * Circle and Dial keep a square box and take center and radius from the base ellipse. Sector
 * tracks its own center and radius from SpeedometerComponentMathService and refits the box around
 * the arc. Handlers that write back to a watched property detach the matching handler first to
 * avoid re-entry, and OnDeactivated detaches the listed handlers before calling the base.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer;
using Jalmenex.LibraryGraphDisplay.Messages;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Microsoft.Xaml.Behaviors;
using SystemColors = System.Windows.SystemColors;
using Jalmenex.LibraryGraphDisplay.Classes;
using PropertyValueEventArgs = Jalmenex.LibraryGraphDisplay.ControlsProperties.PropertyValueEventArgs;
using Jalmenex.LibraryGraphDisplay.Converters;
using SpeedometerTemplate = Jalmenex.LibraryGraphDisplay.DomainLayer.Enums.SpeedometerTemplate;
using Drawing = System.Windows.Media.Drawing;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

public partial class SpeedometerViewModel : EllipseViewModel
{
    /// <summary>
    /// Property elements fetched by name in the constructor. Most get a change handler there, and
    /// BorderColor is only read. MajorTicksLength, MajorTicksStepCount, AllTicksCount,
    /// PossibleWidth, PossibleHeight and the replaced coordinates are only written, as derived
    /// outputs.
    /// </summary>
    private readonly BasePropertyElement BorderColorProperty;
    private readonly BasePropertyElement SectorBeginAngleProperty;
    private readonly BasePropertyElement SectorEndAngleProperty;
    private readonly BasePropertyElement NeedleThicknessProperty;
    private readonly BasePropertyElement NeedleColorProperty;
    private readonly BasePropertyElement SegmentThicknessProperty;
    private readonly BasePropertyElement CriticalRangeColorProperty;
    private readonly BasePropertyElement WarningRangeColorProperty;
    private readonly BasePropertyElement DefaultRangeColorProperty;
    private readonly BasePropertyElement SpeedometerTemplateProperty;
    private readonly BasePropertyElement TickThicknessProperty;
    private readonly BasePropertyElement MajorTicksLengthProperty;
    private readonly BasePropertyElement MajorTicksLengthPercentProperty;
    private readonly BasePropertyElement SegmentValuesVisiblilityProperty;
    private readonly BasePropertyElement SpeedometerSegmentValuesFontSizeProperty;
    private readonly BasePropertyElement SpeedometerSegmentValuesForegroundProperty;
    private readonly BasePropertyElement SpeedometerSegmentValuesPrecisionProperty;
    /// <summary>
    /// Scale and alarm limits are cast to PropertyConstantOptionalVariable so their number can be
    /// read from State.Constant. The cast throws if the element found under that name is of another
    /// type.
    /// </summary>
    private readonly PropertyConstantOptionalVariable BeginScaleProperty;
    private readonly PropertyConstantOptionalVariable EndScaleProperty;
    private readonly PropertyConstantOptionalVariable AlarmLoLoLimitationProperty;
    private readonly PropertyConstantOptionalVariable AlarmLowLimitationProperty;
    private readonly PropertyConstantOptionalVariable AlarmHighLimitationProperty;
    private readonly PropertyConstantOptionalVariable AlarmHiHiLimitationProperty;
    private readonly BasePropertyElement MajorTicksStepCountProperty;
    private readonly BasePropertyElement AllTicksCountProperty;
    private readonly BasePropertyElement MajorTicksCountProperty;
    private readonly BasePropertyElement AdditionalTicksCountForEditorProperty;
    private readonly BasePropertyElement VariableTypeProperty;
    private readonly BasePropertyElement PossibleWidth;
    private readonly BasePropertyElement PossibleHeight;

    private readonly BasePropertyElement CoordinateXProperty;
    private readonly BasePropertyElement CoordinateYProperty;
    private readonly BasePropertyElement ReplacedCoordinateXProperty;
    private readonly BasePropertyElement ReplacedCoordinateYProperty;

    private readonly BasePropertyElement BackgroundColorProperty;
    private readonly BasePropertyElement IsBackgroundVisibleProperty;

    /// <summary>
    /// _properties is the mutable snapshot that handlers edit before calling _componentsCalculator,
    /// which reads geometry, tick, label, segment and needle settings from it.
    /// </summary>
    private readonly ChangeVariableTypeService _changeVariableTypeService;
    private readonly SpeedometerProperties _properties;
    private readonly SpeedometerComponentMathService _mathService;
    private readonly SpeedometerComponentsCalculator _componentsCalculator;
    private readonly ChangeAlphaChannelService _changeAlphaChannelService;

    /// <summary>
    /// Center and radius of the gauge circle inside the control's box. In Sector mode they come
    /// from the math service and back EllipseCenter, ArcSize and Radius. In the other modes they
    /// mirror the base ellipse, and the switch to Dial reads them to size the new square box.
    /// </summary>
    private double _sectorRadius;
    private Point _sectorCenter;

    /// <summary>
    /// Bound collections that the calculator refills. Labels are built from the current Ticks, so
    /// Ticks has to be refreshed before them.
    /// </summary>
    [ObservableProperty] private ObservableCollection<SpeedometerTickModel> _ticks = new();
    [ObservableProperty] private ObservableCollection<SpeedometerLabelModel> _labels = new();
    /// <summary>
    /// Seeded with one segment per SegmentType, five in all. Updates and recoloring find segments
    /// by their Type rather than by their position.
    /// </summary>
    [ObservableProperty] private ObservableCollection<SpeedometerSegmentModel> _segments = new()
    {
        new SpeedometerSegmentModel { Type = SegmentType.Default },
        new SpeedometerSegmentModel { Type = SegmentType.Low },
        new SpeedometerSegmentModel { Type = SegmentType.High },
        new SpeedometerSegmentModel { Type = SegmentType.LoLo },
        new SpeedometerSegmentModel { Type = SegmentType.HiHi }
    };

    [ObservableProperty] private SpeedometerNeedleModel _needle = new();
    /// <summary>
    /// False while the scale's begin value is not below its end value. The generated setter calls
    /// OnIsActiveChanged, which dims the colors and recalculates the components.
    /// </summary>
    [ObservableProperty] private bool _isActive = true;

    public SpeedometerViewModel(VisualControlModel model,
        ChangeVariableTypeService changeVariableTypeService, EqualResizeControlPresenter presenter,
        IReadOnlyThemeManager themeManager, IVariableSelector variableSelector,
        ChangeAlphaChannelService changeAlphaChannelService, SectorHelperService sectorHelperService)
        : base(model, presenter, themeManager, variableSelector, changeAlphaChannelService, sectorHelperService)
    {
        _changeVariableTypeService = changeVariableTypeService;
        _changeAlphaChannelService = changeAlphaChannelService;

        // BorderColor gets no handler here; only the BorderColor getter reads it.
        BorderColorProperty = GetProperty(nameof(BorderColor));
        SpeedometerTemplateProperty = GetProperty(nameof(SpeedometerTemplate));
        SpeedometerTemplateProperty.ValueChanged += OnSpeedometerTemplateChanged;

        // ShapeThicknessProperty comes from the base view model. Its changes feed the border
        // thickness that the calculator reads from _properties.
        ShapeThicknessProperty.ValueChanged += OnShapeThicknessChanged;

        VariableTypeProperty = GetProperty(nameof(VariableType));
        // Uses ValueChanging rather than ValueChanged, so the handler can veto a variable type
        // change by setting Canceled.
        VariableTypeProperty.ValueChanging += OnVariableTypeChanging;

        CoordinateXProperty = GetProperty(nameof(CoordinateX));
        CoordinateYProperty = GetProperty(nameof(CoordinateY));
        // Derived position outputs that are kept in step with the coordinates. Nothing here
        // listens to them.
        ReplacedCoordinateXProperty = GetProperty("ReplacedCoordinateX");
        ReplacedCoordinateYProperty = GetProperty("ReplacedCoordinateY");

        CoordinateXProperty.ValueChanged += OnCoordinatePropertyChanged;
        CoordinateYProperty.ValueChanged += OnCoordinatePropertyChanged;

        // Width and height edits go through OnComponentSideChanged. In Sector mode it recomputes
        // the other side from the arc's bounding box.
        WidthProperty.ValueChanged += OnWidthChanged;
        HeightProperty.ValueChanged += OnHeightChanged;
        // Written by UpdatePossibleSize: the box size for Circle and Dial, or the full circle's
        // square for Sector.
        PossibleWidth = GetProperty(nameof(PossibleWidth));
        PossibleHeight = GetProperty(nameof(PossibleHeight));

        SectorBeginAngleProperty = GetProperty("SectorBeginAngle");
        SectorEndAngleProperty = GetProperty("SectorEndAngle");
        // Angles are read as UInt16, and Convert.ToUInt16 throws OverflowException for values
        // outside 0 to 65535.
        var beginAngle = Convert.ToUInt16(SectorBeginAngleProperty.Value);
        var endAngle = Convert.ToUInt16(SectorEndAngleProperty.Value);
        Ellipse.SectorBeginAngle = beginAngle;
        Ellipse.SectorEndAngle = endAngle;
        // Circle maps to a full ellipse. Dial and Sector both draw a sector, Dial with equal begin
        // and end angles. Any other template value throws.
        Ellipse.Type = SpeedometerTemplateProperty.Value switch
        {
            SpeedometerTemplate.Circle => EllipseType.Circle,
            SpeedometerTemplate.Dial => EllipseType.Sector,
            SpeedometerTemplate.Sector => EllipseType.Sector,
            _ => throw new ArgumentOutOfRangeException()
        };
        // The converted angles are written back before the handlers are attached on the next
        // lines. This keeps the initial sync from reaching OnSectorBeginAngleChanged and
        // OnSectorEndAngleChanged, which need _properties, and _properties is only built further
        // down.
        SectorBeginAngleProperty.SetValue(beginAngle);
        SectorEndAngleProperty.SetValue(endAngle);
        SectorBeginAngleProperty.ValueChanged += OnSectorBeginAngleChanged;
        SectorEndAngleProperty.ValueChanged += OnSectorEndAngleChanged;

        NeedleThicknessProperty = GetProperty("NeedleThickness");
        NeedleColorProperty = GetProperty("NeedleColor");
        NeedleThicknessProperty.ValueChanged += OnNeedleThicknessChanged;
        NeedleColorProperty.ValueChanged += OnNeedleColorChanged;

        SegmentThicknessProperty = GetProperty("SpeedometerSegmentThickness");
        CriticalRangeColorProperty = GetProperty("CriticalRangeColor");
        WarningRangeColorProperty = GetProperty("WarningRangeColor");
        DefaultRangeColorProperty = GetProperty("DefaultRangeColor");
        SegmentThicknessProperty.ValueChanged += OnSegmentThicknessChanged;
        CriticalRangeColorProperty.ValueChanged += OnCriticalRangeColorChanged;
        WarningRangeColorProperty.ValueChanged += OnWarningRangeColorChanged;
        DefaultRangeColorProperty.ValueChanged += OnDefaultRangeColorChanged;

        BeginScaleProperty = (PropertyConstantOptionalVariable) GetProperty("BeginScale");
        EndScaleProperty = (PropertyConstantOptionalVariable) GetProperty("EndScale");
        BeginScaleProperty.ValueChanged += OnBeginScaleChanged;
        EndScaleProperty.ValueChanged += OnEndScaleChanged;

        AlarmLoLoLimitationProperty = (PropertyConstantOptionalVariable) GetProperty("AlarmLoLoLimitation");
        AlarmLowLimitationProperty = (PropertyConstantOptionalVariable) GetProperty("AlarmLowLimitation");
        AlarmHighLimitationProperty = (PropertyConstantOptionalVariable) GetProperty("AlarmHighLimitation");
        AlarmHiHiLimitationProperty = (PropertyConstantOptionalVariable) GetProperty("AlarmHiHiLimitation");
        AlarmLoLoLimitationProperty.ValueChanged += OnAlarmLoLoLimitationChanged;
        AlarmLowLimitationProperty.ValueChanged += OnAlarmLowLimitationChanged;
        AlarmHighLimitationProperty.ValueChanged += OnAlarmHighLimitationChanged;
        AlarmHiHiLimitationProperty.ValueChanged += OnAlarmHiHiLimitationChanged;

        TickThicknessProperty = GetProperty("SpeedometerTickThickness");
        MajorTicksLengthProperty = GetProperty("MajorTicksLength");
        MajorTicksLengthPercentProperty = GetProperty("MajorTicksLengthPercent");
        // MajorTicksCount and AdditionalTicksCount are inputs. MajorTicksStepCount and
        // AllTicksCount are results, copied back from _properties.Ticks after a recount.
        MajorTicksCountProperty = GetProperty("MajorTicksCount");
        AdditionalTicksCountForEditorProperty = GetProperty("AdditionalTicksCount");
        MajorTicksStepCountProperty = GetProperty("MajorTicksStepCount");
        AllTicksCountProperty = GetProperty("AllTicksCount");
        TickThicknessProperty.ValueChanged += OnTickThicknessChanged;
        MajorTicksLengthPercentProperty.ValueChanged += OnMajorTicksLengthPercentChanged;
        MajorTicksCountProperty.ValueChanged += OnMajorTicksCountChanged;
        AdditionalTicksCountForEditorProperty.ValueChanged += OnAdditionalTicksCountChanged;

        SegmentValuesVisiblilityProperty = GetProperty("IsSegmentValuesVisible");
        SpeedometerSegmentValuesFontSizeProperty = GetProperty("FontSize");
        SpeedometerSegmentValuesForegroundProperty = GetProperty("Foreground");
        SpeedometerSegmentValuesPrecisionProperty = GetProperty("Precision");
        SegmentValuesVisiblilityProperty.ValueChanged += OnSegmentValuesVisibilityChanged;
        SpeedometerSegmentValuesFontSizeProperty.ValueChanged += OnSegmentValuesFontSizeChanged;
        SpeedometerSegmentValuesForegroundProperty.ValueChanged += OnSegmentValuesForegroundChanged;
        SpeedometerSegmentValuesPrecisionProperty.ValueChanged += OnSegmentValuesPrecisionChanged;

        BackgroundColorProperty = GetProperty(nameof(BackgroundColor));
        IsBackgroundVisibleProperty = GetProperty("IsBackgroundVisible");
        BackgroundColorProperty.ValueChanged += OnBackgroundColorChanged;
        IsBackgroundVisibleProperty.ValueChanged += OnBackgroundVisibilityChanged;
        // Runs the visibility handler once so the stored background alpha matches
        // IsBackgroundVisible from the start. The handler does not read the event arguments.
        OnBackgroundVisibilityChanged(this, new PropertyValueEventArgs(false, affectsHistory: true));

        // Must exist before the geometry below and before the calculator, which shares this
        // instance.
        _mathService = new SpeedometerComponentMathService();

        // Sector mode derives the circle from the box size and the two angles. Circle and Dial
        // take the smaller of RadiusX and RadiusY, so 100 and 80 give a radius of 80.
        if (!IsWidthEqualHeight)
        {
            var (center, radius) = _mathService.RecalcCircleAfterResize(new Size(Width, Height), Ellipse.SectorBeginAngle,
                Ellipse.SectorEndAngle);
            _sectorRadius = radius;
            _sectorCenter = center;
        }
        else
        {
            _sectorRadius = Math.Min(RadiusX, RadiusY);
            _sectorCenter = EllipseCenter;
        }

        // Built only now because the Radius and EllipseCenter it captures read _sectorRadius and
        // _sectorCenter in Sector mode.
        _properties = BuildSpeedometerProperties();
        _componentsCalculator = new SpeedometerComponentsCalculator(_mathService);

        // Setting IsActive to false runs OnIsActiveChanged, which needs both _properties and
        // _componentsCalculator, so this line must follow them. Equal ends such as 0 and 0 already
        // count as a mismatch.
        IsActive = !_properties.Component.IsValueRangeMismatch;

        // Publishes the derived tick length and counts so the editor shows them before any edit.
        MajorTicksLengthProperty.SetValue(_properties.Ticks.RoundedLengthInPixel);
        MajorTicksStepCountProperty.SetValue(_properties.Ticks.MajorStep);
        AllTicksCountProperty.SetValue(_properties.Ticks.AllCount);

        // Both calls read Radius, which in Sector mode needs the sector geometry computed above.
        UpdateReplacedCoordinates();
        UpdatePossibleSize();

        // Fills every collection, then assigns each of the five segments its stroke from the range
        // color properties.
        UpdateSpeedometerComponents();
        UpdateSegmentsColors(SpeedometerSegmentModel.AllSegmentTypes);
    }

    /// <summary>
    /// Property edits of the position and the CoordinateX and CoordinateY setters below both
    /// refresh the replaced coordinates, so either entry point keeps them current.
    /// </summary>
    private void OnCoordinatePropertyChanged(object sender, PropertyValueEventArgs e)
    {
        UpdateReplacedCoordinates();
    }

    /// <summary>
    /// Overridden only to recompute the replaced coordinates after the base setter has stored the
    /// value.
    /// </summary>
    public override double CoordinateX
    {
        get => base.CoordinateX;
        set
        {
            base.CoordinateX = value;
            UpdateReplacedCoordinates();
        }
    }

    public override double CoordinateY
    {
        get => base.CoordinateY;
        set
        {
            base.CoordinateY = value;
            UpdateReplacedCoordinates();
        }
    }

    /// <summary>
    /// Reports where the full gauge circle's box would start. Circle and Dial use the position as
    /// it is, truncated to int. Sector shifts it by the circle center minus the radius, so X 100,
    /// center X 60 and radius 50 give 110.
    /// </summary>
    private void UpdateReplacedCoordinates()
    {
        // Goes through int first, which truncates toward zero, so 110.9 becomes 110 before the
        // uint conversion.
        uint ToUintValue(double value) => (uint)(int)value;
        if (IsWidthEqualHeight)
        {
            ReplacedCoordinateXProperty.SetValue((int)CoordinateX);
            ReplacedCoordinateYProperty.SetValue((int)CoordinateY);
            return;
        }

        ReplacedCoordinateXProperty.SetValue(ToUintValue(CoordinateX - Radius + EllipseCenter.X));
        ReplacedCoordinateYProperty.SetValue(ToUintValue(CoordinateY - Radius + EllipseCenter.Y));
    }

    /// <summary>
    /// Gathers every setting the calculator needs from the property elements, falling back to an
    /// element's default when its value is null. The range is marked as mismatched when begin is
    /// not below end, for example begin 50 and end 20.
    /// </summary>
    private SpeedometerProperties BuildSpeedometerProperties()
    {
        var beginValue = GetPropertyValueOrDefault(BeginScaleProperty, Convert.ToDouble);
        var endValue = GetPropertyValueOrDefault(EndScaleProperty, Convert.ToDouble);
        // IsSector is true only for the Sector template. Dial also draws a sector ellipse but is
        // passed here as not a sector.
        var componentProperties = new SpeedometerComponentProperties
        {
            Center = EllipseCenter,
            Radius = Radius,
            BorderThickness = ShapeThickness,
            StartAngle = Ellipse.SectorBeginAngle,
            EndAngle = Ellipse.SectorEndAngle,
            MinValue = beginValue,
            MaxValue = endValue,
            IsValueRangeMismatch = beginValue >= endValue,
            IsSector = SpeedometerTemplateProperty.Value is SpeedometerTemplate.Sector
        };

        var ticksProperties = new SpeedometerTicksProperties()
        {
            LengthInPercent = GetPropertyValueOrDefault(MajorTicksLengthPercentProperty, Convert.ToDouble),
            Thickness = GetPropertyValueOrDefault(TickThicknessProperty, Convert.ToInt32),
            MajorCount = GetPropertyValueOrDefault(MajorTicksCountProperty, Convert.ToInt32),
            AdditionalCount = GetPropertyValueOrDefault(AdditionalTicksCountForEditorProperty, Convert.ToInt32),
            IsVisible = true
        };

        // Labels hide insignificant zeros for every variable type except FloatingPoint.
        var labelsProperties = new SpeedometerLabelsProperties()
        {
            FontSize = GetPropertyValueOrDefault(SpeedometerSegmentValuesFontSizeProperty, Convert.ToInt32),
            Foreground = GetPropertyValueOrDefault(SpeedometerSegmentValuesForegroundProperty, ConvertToColor),
            IsVisible = GetPropertyValueOrDefault(SegmentValuesVisiblilityProperty, Convert.ToBoolean),
            HideInsignificantZeros = VariableTypeProperty.Value is not VariableType.FloatingPoint,
            Precision = GetPropertyValueOrDefault(SpeedometerSegmentValuesPrecisionProperty, Convert.ToInt32)
        };
        // The four alarm limits stored here also decide the tick colors in UpdateTicksColor.
        var segmentsProperties = new SpeedometerSegmentsProperties()
        {
            Thickness = GetPropertyValueOrDefault(SegmentThicknessProperty, Convert.ToInt32),
            AlarmHiHiLimitation = GetPropertyValueOrDefault(AlarmHiHiLimitationProperty, Convert.ToDouble),
            AlarmHighLimitation = GetPropertyValueOrDefault(AlarmHighLimitationProperty, Convert.ToDouble),
            AlarmLowLimitation = GetPropertyValueOrDefault(AlarmLowLimitationProperty, Convert.ToDouble),
            AlarmLoLoLimitation = GetPropertyValueOrDefault(AlarmLoLoLimitationProperty, Convert.ToDouble),
            IsVisible = true
        };

        var needleProperties = new SpeedometerNeedleProperties
        {
            Width = GetPropertyValueOrDefault(NeedleThicknessProperty, Convert.ToInt32),
            Foreground = GetPropertyValueOrDefault(NeedleColorProperty, ConvertToColor),
            IsVisible = true
        };
        return new SpeedometerProperties(componentProperties,
            ticksProperties,
            labelsProperties,
            needleProperties,
            segmentsProperties);
    }

    private static TValue GetPropertyValueOrDefault<TValue>(BasePropertyElement property, Func<object, TValue> convertFunc)
    {
        object value;
        if (property is PropertyConstantOptionalVariable constantOptionalVariable)
        {
            value = constantOptionalVariable.Value != null
                ? constantOptionalVariable.State.Constant
                : constantOptionalVariable.DefaultValue;
        }
        else
        {
            value = property.Value ?? property.DefaultValue;
        }

        return convertFunc.Invoke(value);
    }

    /// <summary>
    /// Writes a value with the given handler detached so the write does not run it, and reattaches
    /// it in finally even if SetValue throws. While a width change sets the height, callers pass
    /// OnHeightChanged, which stops width and height from triggering each other. The write is still
    /// made with affectsHistory set.
    /// </summary>
    private static void SetPropertyWithoutViewHandlerAndHistory(BasePropertyElement property,
        EventHandler<PropertyValueEventArgs> handler,
        object value)
    {
        property.ValueChanged -= handler;
        try
        {
            property.SetValue(value, affectsHistory: true);
        }
        finally
        {
            property.ValueChanged += handler;
        }
    }

    /// <summary>
    /// Every component is recalculated because the calculator reads the border thickness from
    /// _properties.Component.
    /// </summary>
    private void OnShapeThicknessChanged(object sender, PropertyValueEventArgs e)
    {
        _properties.Component.BorderThickness = ShapeThickness;
        UpdateSpeedometerComponents();
    }

    /// <summary>
    /// Rounds a scale or alarm value to the label precision, but only when the variable type is
    /// FloatingPoint; other types keep their value. With precision 2, 12.3456 is stored back as
    /// 12.35. The calling handler is detached for the write, so storing the rounded value does not
    /// run it again. Constant-or-variable properties receive the value through UpdateState with
    /// null as the second argument, and the others through SetValue.
    /// </summary>
    private void RoundPropertyValue(BasePropertyElement property, EventHandler<PropertyValueEventArgs> handler)
    {
        if (VariableTypeProperty.Value is not VariableType.FloatingPoint)
        {
            return;
        }

        var value = MathF.Round((float)GetPropertyValueOrDefault(property, Convert.ToDouble), _properties.Labels.Precision);
        property.ValueChanged -= handler;
        try
        {
            if (property is PropertyConstantOptionalVariable constantOptionalVariable)
            {
                constantOptionalVariable.UpdateState(value, null);
            }
            else
            {
                property.SetValue(value, affectsHistory: true);
            }
        }
        finally
        {
            property.ValueChanged += handler;
        }
    }

    /// <summary>
    /// Only the needle's color changes, so no geometry is recalculated.
    /// </summary>
    private void OnNeedleColorChanged(object sender, PropertyValueEventArgs e)
    {
        Needle.Color = ConvertToColor(NeedleColorProperty.Value);
    }

    /// <summary>
    /// The width is copied into _properties first because UpdateNeedle reads it from there. The
    /// cast unboxes, so the property must hold a boxed int.
    /// </summary>
    private void OnNeedleThicknessChanged(object sender, PropertyValueEventArgs e)
    {
        _properties.Needle.Width = (int)NeedleThicknessProperty.Value;
        _componentsCalculator.UpdateNeedle(_properties, Needle);
    }

    /// <summary>
    /// The alarm handlers share one order of steps. They round the edited value, copy the constant
    /// into _properties, rebuild only that segment type, and then recolor the ticks, because a
    /// limit moves a boundary between tick colors.
    /// </summary>
    private void OnAlarmHiHiLimitationChanged(object sender, PropertyValueEventArgs e)
    {
        RoundPropertyValue(AlarmHiHiLimitationProperty, OnAlarmHiHiLimitationChanged);
        _properties.Segments.AlarmHiHiLimitation = Convert.ToDouble(AlarmHiHiLimitationProperty.State.Constant);
        _componentsCalculator.UpdateSegments(_properties, Segments, SegmentType.HiHi);
        UpdateTicksColor();
    }

    /// <summary>
    /// Same steps as the HiHi handler, applied to the High segment.
    /// </summary>
    private void OnAlarmHighLimitationChanged(object sender, PropertyValueEventArgs e)
    {
        RoundPropertyValue(AlarmHighLimitationProperty, OnAlarmHighLimitationChanged);
        _properties.Segments.AlarmHighLimitation = Convert.ToDouble(AlarmHighLimitationProperty.State.Constant);
        _componentsCalculator.UpdateSegments(_properties, Segments, SegmentType.High);
        UpdateTicksColor();
    }

    /// <summary>
    /// Same steps as the HiHi handler, applied to the Low segment.
    /// </summary>
    private void OnAlarmLowLimitationChanged(object sender, PropertyValueEventArgs e)
    {
        RoundPropertyValue(AlarmLowLimitationProperty, OnAlarmLowLimitationChanged);
        _properties.Segments.AlarmLowLimitation = Convert.ToDouble(AlarmLowLimitationProperty.State.Constant);
        _componentsCalculator.UpdateSegments(_properties, Segments, SegmentType.Low);
        UpdateTicksColor();
    }

    /// <summary>
    /// Same steps as the HiHi handler, applied to the LoLo segment.
    /// </summary>
    private void OnAlarmLoLoLimitationChanged(object sender, PropertyValueEventArgs e)
    {
        RoundPropertyValue(AlarmLoLoLimitationProperty, OnAlarmLoLoLimitationChanged);
        _properties.Segments.AlarmLoLoLimitation = Convert.ToDouble(AlarmLoLoLimitationProperty.State.Constant);
        _componentsCalculator.UpdateSegments(_properties, Segments, SegmentType.LoLo);
        UpdateTicksColor();
    }

    /// <summary>
    /// A range color affects both the matching segments and the ticks that lie in that range.
    /// </summary>
    private void OnDefaultRangeColorChanged(object sender, PropertyValueEventArgs e)
    {
        UpdateSegmentsColors(SegmentType.Default);
        UpdateTicksColor();
    }

    /// <summary>
    /// Low and High share the warning color.
    /// </summary>
    private void OnWarningRangeColorChanged(object sender, PropertyValueEventArgs e)
    {
        UpdateSegmentsColors(SpeedometerSegmentModel.WarningSegmentTypes);
        UpdateTicksColor();
    }

    /// <summary>
    /// LoLo and HiHi share the critical color.
    /// </summary>
    private void OnCriticalRangeColorChanged(object sender, PropertyValueEventArgs e)
    {
        UpdateSegmentsColors(SpeedometerSegmentModel.CriticalSegmentTypes);
        UpdateTicksColor();
    }

    /// <summary>
    /// The thickness is shared by all segments, so all five are rebuilt.
    /// </summary>
    private void OnSegmentThicknessChanged(object sender, PropertyValueEventArgs e)
    {
        var thickness = (int)SegmentThicknessProperty.Value;
        _properties.Segments.Thickness = thickness;
        _componentsCalculator.UpdateSegments(_properties, Segments, SpeedometerSegmentModel.AllSegmentTypes);
    }

    /// <summary>
    /// Shared by both scale handlers. After the edited end is rounded, both ends are read again and
    /// rounded to the label precision. If begin is not below end, IsActive becomes false and the
    /// stored range is left as it was; an unchanged range also returns early. Otherwise ticks are
    /// rebuilt first, then labels from them, then every segment and the tick colors. With precision
    /// 1, begin 0.04 and end 100 give 0.0 and 100.0, which is an active range.
    /// </summary>
    private void OnScalePropertyChanged(BasePropertyElement updatedProperty,
        EventHandler<PropertyValueEventArgs> handler)
    {
        RoundPropertyValue(updatedProperty, handler);
        var beginValue = Math.Round((double)BeginScaleProperty.State.Constant, _properties.Labels.Precision);
        var endValue = Math.Round((double)EndScaleProperty.State.Constant, _properties.Labels.Precision);
        // The generated setter runs OnIsActiveChanged only when the value actually flips. That
        // handler dims the colors and sets the mismatch flag.
        IsActive = beginValue < endValue;
        if (!IsActive || (_properties.Component.MinValue == beginValue && _properties.Component.MaxValue == endValue))
        {
            return;
        }

        _properties.Component.MinValue = beginValue;
        _properties.Component.MaxValue = endValue;
        _componentsCalculator.UpdateTicksCollection(_properties, Ticks);
        _componentsCalculator.UpdateLabels(_properties, Ticks, Labels);
        _componentsCalculator.UpdateSegments(_properties, Segments, SpeedometerSegmentModel.AllSegmentTypes);
        UpdateTicksColor();
    }

    /// <summary>
    /// Passes its own handler, so the rounding write-back does not run it again.
    /// </summary>
    private void OnEndScaleChanged(object sender, PropertyValueEventArgs e)
    {
        OnScalePropertyChanged(EndScaleProperty, OnEndScaleChanged);
    }

    /// <summary>
    /// Passes its own handler, so the rounding write-back does not run it again.
    /// </summary>
    private void OnBeginScaleChanged(object sender, PropertyValueEventArgs e)
    {
        OnScalePropertyChanged(BeginScaleProperty, OnBeginScaleChanged);
    }

    /// <summary>
    /// Additional ticks change both the total count and the major step, so both derived outputs are
    /// republished after the recount.
    /// </summary>
    private void OnAdditionalTicksCountChanged(object sender, PropertyValueEventArgs e)
    {
        _properties.Ticks.AdditionalCount = Convert.ToInt32(AdditionalTicksCountForEditorProperty.Value);
        _componentsCalculator.UpdateTicksCollection(_properties, Ticks);
        _componentsCalculator.UpdateLabels(_properties, Ticks, Labels);
        UpdateTicksColor();
        MajorTicksStepCountProperty.SetValue(_properties.Ticks.MajorStep);
        AllTicksCountProperty.SetValue(_properties.Ticks.AllCount);
    }

    /// <summary>
    /// Changing the major count republishes only the total. MajorTicksStepCount keeps the value it
    /// was last given.
    /// </summary>
    private void OnMajorTicksCountChanged(object sender, PropertyValueEventArgs e)
    {
        _properties.Ticks.MajorCount = Convert.ToInt32(MajorTicksCountProperty.Value);
        _componentsCalculator.UpdateTicksCollection(_properties, Ticks);
        _componentsCalculator.UpdateLabels(_properties, Ticks, Labels);
        UpdateTicksColor();
        AllTicksCountProperty.SetValue(_properties.Ticks.AllCount);
    }

    /// <summary>
    /// The percent length is turned into pixels by _properties.Ticks and published. Ticks, labels
    /// and the needle are then rebuilt, while segments and tick colors are not touched.
    /// </summary>
    private void OnMajorTicksLengthPercentChanged(object sender, PropertyValueEventArgs e)
    {
        _properties.Ticks.LengthInPercent = Convert.ToDouble(MajorTicksLengthPercentProperty.Value);
        MajorTicksLengthProperty.SetValue(_properties.Ticks.RoundedLengthInPixel);
        _componentsCalculator.UpdateTicksCollection(_properties, Ticks);
        _componentsCalculator.UpdateLabels(_properties, Ticks, Labels);
        _componentsCalculator.UpdateNeedle(_properties, Needle);
    }

    /// <summary>
    /// Thickness goes through a full recalculation, tick colors included.
    /// </summary>
    private void OnTickThicknessChanged(object sender, PropertyValueEventArgs e)
    {
        _properties.Ticks.Thickness = (int)TickThicknessProperty.Value;
        UpdateSpeedometerComponents();
    }

    /// <summary>
    /// Visibility is applied to the existing labels directly and also stored in _properties, so
    /// later label rebuilds read the new value.
    /// </summary>
    private void OnSegmentValuesVisibilityChanged(object sender, PropertyValueEventArgs e)
    {
        var visible = (bool)SegmentValuesVisiblilityProperty.Value;
        _properties.Labels.IsVisible = visible;
        Labels.ForEach(label => label.IsVisible = visible);
    }

    private void OnSegmentValuesForegroundChanged(object sender, PropertyValueEventArgs e)
    {
        // The foreground is stored as a long and converted to a media color, then applied both to
        // _properties and to each existing label.
        var foreground = ColorsConverter.ToMediaColor((long)SpeedometerSegmentValuesForegroundProperty.Value);
        _properties.Labels.Foreground = foreground;
        Labels.ForEach(label => label.Color = foreground);
    }

    /// <summary>
    /// Precision changes the label text, so labels are rebuilt from the current ticks. It also sets
    /// how many digits RoundPropertyValue keeps for scale and alarm values.
    /// </summary>
    private void OnSegmentValuesPrecisionChanged(object sender, PropertyValueEventArgs e)
    {
        _properties.Labels.Precision = GetPropertyValueOrDefault(SpeedometerSegmentValuesPrecisionProperty, Convert.ToInt32);
        _componentsCalculator.UpdateLabels(_properties, Ticks, Labels);
    }

    /// <summary>
    /// Each label is updated in place rather than rebuilding the collection.
    /// </summary>
    private void OnSegmentValuesFontSizeChanged(object sender, PropertyValueEventArgs e)
    {
        _properties.Labels.FontSize = (int)SpeedometerSegmentValuesFontSizeProperty.Value;
        Labels.ForEach(label => _componentsCalculator.UpdateLabel(_properties, label));
    }

    /// <summary>
    /// Resizes the whole box. In Sector mode the circle is refitted to the new width, height and
    /// angles; in the other modes it follows the base ellipse. The pixel tick length is published
    /// after the new radius and center are stored.
    /// </summary>
    public override void Resize(double x, double y, double width, double height)
    {
        base.Resize(x, y, width, height);
        if (!IsWidthEqualHeight)
        {
            var (center, radius) = _mathService.RecalcCircleAfterResize(new Size(Width, Height), Ellipse.SectorBeginAngle,
                Ellipse.SectorEndAngle);
            _sectorRadius = radius;
            _sectorCenter = center;
        }

        // IsWidthEqualHeight depends only on the template, so exactly one of the two branches
        // runs.
        if (IsWidthEqualHeight)
        {
            _sectorRadius = Radius;
            _sectorCenter = EllipseCenter;
        }
        
        
        _properties.Component.Radius = Radius;
        _properties.Component.Center = EllipseCenter;

        MajorTicksLengthProperty.SetValue(_properties.Ticks.RoundedLengthInPixel);
        
        UpdateSpeedometerComponents();
    }

    /// <summary>
    /// Common path for a width or height edit. In Sector mode recalcFunction derives size, center
    /// and radius from the edited side and the angles. The other side is then set to its derived
    /// value, rounded up, with that side's handler detached so the two handlers do not call each
    /// other. In Circle and Dial mode nothing is written back. Position outputs, possible size, the
    /// pixel tick length and all components are refreshed afterwards.
    /// </summary>
    private void OnComponentSideChanged(Func<(Size newSize, Point newCenter, double newRadius)> recalcFunction,
        BasePropertyElement anotherSideProperty, Func<Size, double> getAnotherSideValue,
        EventHandler<PropertyValueEventArgs> anotherSideChangedHandler)
    {
        if (!IsWidthEqualHeight)
        {
            var (size, center, radius) = recalcFunction.Invoke();
            _sectorRadius = radius;
            _sectorCenter = center;
            // A derived side of 120.2 is stored as 121.
            SetPropertyWithoutViewHandlerAndHistory(anotherSideProperty, anotherSideChangedHandler,
                (ushort)Math.Ceiling(getAnotherSideValue.Invoke(size)));
        }

        if (IsWidthEqualHeight)
        {
            _sectorRadius = Radius;
            _sectorCenter = EllipseCenter;
        }

        UpdateReplacedCoordinates();
        UpdatePossibleSize();

        _properties.Component.Radius = Radius;
        _properties.Component.Center = EllipseCenter;

        MajorTicksLengthProperty.SetValue(_properties.Ticks.RoundedLengthInPixel);
        
        UpdateSpeedometerComponents();
    }

    /// <summary>
    /// A width edit keeps the angles and lets the math service compute the matching height. The
    /// local function picks that height out of the returned size.
    /// </summary>
    private void OnWidthChanged(object sender, PropertyValueEventArgs e)
    {
        OnComponentSideChanged(() =>
        {
            var newWidth = Convert.ToDouble(WidthProperty.Value);
            return _mathService.RecalcCircleAfterWidthChanges(newWidth, Ellipse.SectorBeginAngle,
                Ellipse.SectorEndAngle);
        }, HeightProperty, GetHeight, OnHeightChanged);
        return;

        double GetHeight(Size size)
        {
            return size.Height;
        }
    }

    /// <summary>
    /// Mirror of OnWidthChanged with the two sides swapped.
    /// </summary>
    private void OnHeightChanged(object sender, PropertyValueEventArgs e)
    {
        OnComponentSideChanged(() =>
        {
            var newHeight = Convert.ToDouble(HeightProperty.Value);
            return _mathService.RecalcCircleAfterHeightChanges(newHeight, Ellipse.SectorBeginAngle,
                Ellipse.SectorEndAngle);
        }, WidthProperty, GetWidth, OnWidthChanged);
        return;

        double GetWidth(Size size)
        {
            return size.Width;
        }
    }

    /// <summary>
    /// Circle and Dial report the box as it is. Sector reports the square that would hold the whole
    /// circle, so a radius of 40.3 gives 81 by 81.
    /// </summary>
    private void UpdatePossibleSize()
    {
        int width;
        int height;
        if (IsWidthEqualHeight)
        {
            width = GetPropertyValueOrDefault(WidthProperty, Convert.ToInt32);
            height = GetPropertyValueOrDefault(HeightProperty, Convert.ToInt32);
        }
        else
        {
            width = height = (int)Math.Ceiling(Radius * 2);
        }

        PossibleWidth.SetValue(width);
        PossibleHeight.SetValue(height);
    }

    /// <summary>
    /// A dial has equal begin and end angles. The begin angle is therefore moved onto the end angle
    /// before the template is set with events raised, so the template handler finds the angles
    /// already equal.
    /// </summary>
    public void SwitchToDialMode()
    {
        Ellipse.SectorBeginAngle = Ellipse.SectorEndAngle;
        SpeedometerTemplateProperty.SetValue(SpeedometerTemplate.Dial, isRaisingEvents: true, affectsHistory: true);
    }

    /// <summary>
    /// Called after an interactive resize ends. The sector box is refitted to the screen and the
    /// angles, and then the position outputs, possible size and components follow.
    /// </summary>
    public void CompleteResize()
    {
        EnsureSectorProperties();

        UpdateReplacedCoordinates();
        UpdatePossibleSize();
        UpdateSpeedometerComponents();
    }

    /// <summary>
    /// Circle and Dial report the stored size. Sector asks the math service for the bounding size
    /// of the arc from the tracked center, radius and angles.
    /// </summary>
    public (double width, double height) GetActualSize()
    {
        if (IsWidthEqualHeight)
        {
            return (Width, Height);
        }

        var (size, _) = _mathService.RecalcCircleAfterSectorAngelsChanges(
            _sectorCenter, _sectorRadius, Ellipse.SectorBeginAngle, Ellipse.SectorEndAngle);
        return (size.Width, size.Height);
    }

    /// <summary>
    /// Switching to Dial gives both angles the begin angle and turns the box into the square around
    /// the tracked circle; the math service clamps it if it leaves the screen. Switching to Circle
    /// or Sector from anything but Dial resets the angles to 225 and 135, and coming from Dial
    /// keeps them. After that, Circle forces a square box, _properties takes the new geometry, and
    /// the sector box is refitted. The ellipse type, the angle property visibility and the
    /// listeners are then updated before the recalculation.
    /// </summary>
    private void OnSpeedometerTemplateChanged(object sender, PropertyValueEventArgs e)
    {
        var template = (SpeedometerTemplate)SpeedometerTemplateProperty.Value;
        var beginAngle = Ellipse.SectorBeginAngle;
        var endAngle = Ellipse.SectorEndAngle;
        var width = GetPropertyValueOrDefault(WidthProperty, Convert.ToUInt16);
        var height = GetPropertyValueOrDefault(HeightProperty, Convert.ToUInt16);
        if (template == SpeedometerTemplate.Dial)
        {
            // For the calculator a dial spans a full turn: begin 225 gives an end of 585, while
            // the drawn ellipse keeps begin and end equal.
            endAngle = (ushort)(beginAngle + 360);
            SectorBeginAngleProperty.SetValue(beginAngle);
            SectorEndAngleProperty.SetValue(beginAngle);
            Ellipse.SectorBeginAngle = beginAngle;
            Ellipse.SectorEndAngle = beginAngle;

            width = height = (ushort)Math.Ceiling(_sectorRadius * 2);
            var dialCoordinateX = GetPropertyValueOrDefault(CoordinateXProperty, Convert.ToInt16);
            var dialCoordinateY = GetPropertyValueOrDefault(CoordinateYProperty, Convert.ToInt16);
            // Moves the box so the circle's center stays where it was. X 100, center X 80 and
            // radius 60 give a dial box starting at 120 with a side of 120.
            var x = (short)Math.Round(dialCoordinateX + _sectorCenter.X - _sectorRadius);
            var y = (short)Math.Round(dialCoordinateY + _sectorCenter.Y - _sectorRadius);

            var dialRect = new Rect(x, y, width, height);
            var screenSize = new Size(ScreenWidth, ScreenHeight);
            // If the square leaves the screen, the math service supplies a new rectangle. Its
            // larger side is used for both sides so the box stays square.
            if (!_mathService.IsRectangleFullyOnSceen(screenSize, dialRect))
            {
                var actualRectangle = _mathService.RecaclulateRectange(screenSize, dialRect);
                x = (short)Math.Round(actualRectangle.X);
                y = (short)Math.Round(actualRectangle.Y);
                width = height = (ushort)Math.Ceiling(Math.Max(actualRectangle.Width, actualRectangle.Height));
            }

            CoordinateXProperty.SetValue((ushort)x, affectsHistory: true);
            CoordinateYProperty.SetValue((ushort)y, affectsHistory: true);
            
            // Width and height are written with their handlers detached, so OnComponentSideChanged
            // does not refit the new square again.
            SetPropertyWithoutViewHandlerAndHistory(WidthProperty, OnWidthChanged, width);
            SetPropertyWithoutViewHandlerAndHistory(HeightProperty, OnHeightChanged, height);
        }
        else if (e.OldValue is not SpeedometerTemplate oldTemplate || oldTemplate != SpeedometerTemplate.Dial)
        {
            // Reached when leaving Circle or Sector, or when the old value is not a template. The
            // angles are set to the fixed pair 225 and 135.
            beginAngle = 225;
            endAngle = 135;
            Ellipse.SectorBeginAngle = beginAngle;
            Ellipse.SectorEndAngle = endAngle;
            SectorBeginAngleProperty.SetValue(beginAngle);
            SectorEndAngleProperty.SetValue(endAngle);
        }
        else
        {
            // Coming from Dial keeps the current angles and only publishes them again.
            SectorBeginAngleProperty.SetValue(beginAngle);
            SectorEndAngleProperty.SetValue(endAngle);
        }

        // A circle needs a square box, so the smaller side is raised to the larger one: 200 by 160
        // becomes 200 by 200. These writes go through the normal side handlers.
        if (template == SpeedometerTemplate.Circle && width != height)
        {
            if (width > height)
            {
                HeightProperty.SetValue(width, affectsHistory: true);
            }
            else
            {
                WidthProperty.SetValue(height, affectsHistory: true);
            }
           
            MajorTicksLengthProperty.SetValue(_properties.Ticks.RoundedLengthInPixel);
            UpdateReplacedCoordinates();
            UpdatePossibleSize();
        }

        // Dial passes the full-turn end angle computed above, and the other templates pass the
        // angles now in use.
        _properties.Component.StartAngle = beginAngle;
        _properties.Component.EndAngle = endAngle;
        _properties.Component.Center = EllipseCenter;
        _properties.Component.Radius = Radius;
        _properties.Component.IsSector = template == SpeedometerTemplate.Sector;
        
        // Does nothing for Circle and Dial. For Sector it refits the box, position, center and
        // radius to the angles.
        EnsureSectorProperties();

        // Passed to OnEllipseDataChanged below as the value of the event.
        var old = Ellipse;
        Ellipse.Type = template switch
        {
            SpeedometerTemplate.Circle => EllipseType.Circle,
            SpeedometerTemplate.Dial => EllipseType.Sector,
            SpeedometerTemplate.Sector => EllipseType.Sector,
            _ => throw new ArgumentOutOfRangeException()
        };
        EllipseTypeProperty.SetValue(Ellipse.Type);

        // Angle properties are shown only for sector ellipses, which covers both Dial and Sector.
        if (Ellipse.Type == EllipseType.Sector)
        {
            Model.ShowProperty(SectorBeginAngleProperty);
            Model.ShowProperty(SectorEndAngleProperty);
        }
        else
        {
            Model.CollapseProperty(SectorBeginAngleProperty);
            Model.CollapseProperty(SectorEndAngleProperty);
        }

        OnPropertyChanged(nameof(IsCircleVisible));

        NotifySectorPropertiesChanged();
        OnEllipseDataChanged(this, new PropertyValueEventArgs(old));
        NotifyEllipseTypeChanged(this, new PropertyValueEventArgs(Ellipse.Type));
        // Tells listeners, by model id, that property visibility changed after the show and
        // collapse calls.
        Messenger.Send(new PropertyVisibilityChangedMessage(Model.Id));
        UpdateSpeedometerComponents();
    }

    /// <summary>
    /// Interactive angle edits go through the property, so OnSectorBeginAngleChanged applies them.
    /// The ushort cast drops any fraction of the angle.
    /// </summary>
    public override void SetStartAngle(double angle)
    {
        SectorBeginAngleProperty.SetValue((ushort)angle, affectsHistory: true);
    }

    /// <summary>
    /// Applies a new begin angle to the ellipse and to _properties. Equal or unequal angles may
    /// then switch the template between Dial and Sector, after which the sector box is refitted and
    /// the components recalculated.
    /// </summary>
    private void OnSectorBeginAngleChanged(object sender, PropertyValueEventArgs e)
    {
        Ellipse.SectorBeginAngle = Convert.ToUInt16(SectorBeginAngleProperty.Value);
        _properties.Component.StartAngle = Ellipse.SectorBeginAngle;
        EnsureSectorOrDialMode();
        EnsureSectorProperties();
        NotifySectorPropertiesChanged();
        UpdateSpeedometerComponents();
    }

    /// <summary>
    /// Same path as SetStartAngle, for the end angle.
    /// </summary>
    public override void SetEndAngle(double angle)
    {
        SectorEndAngleProperty.SetValue((ushort)angle, affectsHistory: true);
    }

    /// <summary>
    /// Same steps as OnSectorBeginAngleChanged, applied to the end angle.
    /// </summary>
    private void OnSectorEndAngleChanged(object sender, PropertyValueEventArgs e)
    {
        Ellipse.SectorEndAngle = Convert.ToUInt16(SectorEndAngleProperty.Value);
        _properties.Component.EndAngle = Ellipse.SectorEndAngle;
        EnsureSectorOrDialMode();
        EnsureSectorProperties();
        NotifySectorPropertiesChanged();
        UpdateSpeedometerComponents();
    }

    /// <summary>
    /// Keeps the template consistent with the angles. Equal angles while not in Dial switch to Dial
    /// through SwitchToDialMode. Unequal angles while in Dial set the template to Sector and turn
    /// the ellipse into a sector with the current angles. The angles and the template go to the
    /// trace output on every call, and again when switching to Dial.
    /// </summary>
    private void EnsureSectorOrDialMode()
    {
        Trace.WriteLine($"ba={Ellipse.SectorBeginAngle},ea={Ellipse.SectorEndAngle},m={SpeedometerTemplateProperty.Value}");
        if (Ellipse.SectorBeginAngle == Ellipse.SectorEndAngle &&
            (SpeedometerTemplate)SpeedometerTemplateProperty.Value != SpeedometerTemplate.Dial)
        {
            Trace.WriteLine($"STD: ba={Ellipse.SectorBeginAngle},ea={Ellipse.SectorEndAngle},m={SpeedometerTemplateProperty.Value}");
            SwitchToDialMode();
        }
        else if (Ellipse.SectorBeginAngle != Ellipse.SectorEndAngle &&
                 (SpeedometerTemplate)SpeedometerTemplateProperty.Value == SpeedometerTemplate.Dial)
        {
            SpeedometerTemplateProperty.SetValue(SpeedometerTemplate.Sector, affectsHistory: true);
            var old = Ellipse;
            _properties.Component.StartAngle = Ellipse.SectorBeginAngle;
            _properties.Component.EndAngle = Ellipse.SectorEndAngle;
            Ellipse.Type = EllipseType.Sector;
            OnPropertyChanged(nameof(IsCircleVisible));
            NotifyEllipseTypeChanged(this, new PropertyValueEventArgs(old.Type));
            OnEllipseDataChanged(this, new PropertyValueEventArgs(old));
        }
    }

    /// <summary>
    /// Refit used only in Sector mode. From the screen size, the current position and the tracked
    /// circle, the math service returns where the box must sit, its size, and a center and radius.
    /// Position is written through the properties, size with the side handlers detached, and the
    /// center and radius are stored both in the fields and in _properties.
    /// </summary>
    private void EnsureSectorProperties()
    {
        if (IsWidthEqualHeight)
        {
            return;
        }

        var rect = new Size(ScreenWidth, ScreenHeight);
        var coordinate = new Point(Convert.ToDouble(CoordinateXProperty.Value),
            Convert.ToDouble(CoordinateYProperty.Value));
        var (actualPosition, sectorCenter, radius) = _mathService.RecalcComponentAfterAngelsChanges(rect, coordinate,
            _sectorCenter, _sectorRadius, Ellipse.SectorBeginAngle, Ellipse.SectorEndAngle);

        CoordinateXProperty.SetValue((ushort)Math.Round(actualPosition.X), affectsHistory: true);
        CoordinateYProperty.SetValue((ushort)Math.Round(actualPosition.Y), affectsHistory: true);
        _sectorCenter = sectorCenter;
        _sectorRadius = radius;
        // Size is rounded up, so a width of 150.1 becomes 151.
        SetPropertyWithoutViewHandlerAndHistory(WidthProperty, OnWidthChanged, (ushort)Math.Ceiling(actualPosition.Width));
        SetPropertyWithoutViewHandlerAndHistory(HeightProperty, OnHeightChanged,
            (ushort)Math.Ceiling(actualPosition.Height));

        _properties.Component.Center = _sectorCenter;
        _properties.Component.Radius = _sectorRadius;
    }

    /// <summary>
    /// While the range is mismatched, the stored color goes through the alpha service with factor
    /// 0.5. OnIsActiveChanged raises change notifications for this getter.
    /// </summary>
    public override Color BorderColor
    {
        get
        {
            if (!IsActive)
            {
                return _changeAlphaChannelService.ChangeAlphaChannel((long)BorderColorProperty.Value, 0.5);
            }

            return ColorsConverter.ToMediaColor((long)BorderColorProperty.Value);
        }
    }

    /// <summary>
    /// Dimmed the same way as BorderColor while IsActive is false.
    /// </summary>
    public Color BackgroundColor
    {
        get
        {
            if (!IsActive)
            {
                return _changeAlphaChannelService.ChangeAlphaChannel((long)BackgroundColorProperty.Value, 0.5);
            }

            return ColorsConverter.ToMediaColor((long)BackgroundColorProperty.Value);
        }
    }

    /// <summary>
    /// A visible background gets the maximum alpha and a hidden one the minimum alpha. The handler
    /// ignores its event arguments, which lets the constructor call it directly.
    /// </summary>
    private void OnBackgroundVisibilityChanged(object sender, PropertyValueEventArgs e)
    {
        var rgb = (long)BackgroundColorProperty.Value;
        BackgroundColorProperty.Value = (bool)IsBackgroundVisibleProperty.Value
            ? AlphaChannelService.ChangeAlphaChannelToMax(rgb)
            : AlphaChannelService.ChangeAlphaChannelToMin(rgb);
    }

    /// <summary>
    /// While the background is hidden, a newly chosen color that carries alpha is pushed back to
    /// minimum alpha so it stays hidden.
    /// </summary>
    private void OnBackgroundColorChanged(object sender, PropertyValueEventArgs e)
    {
        var rgb = (long)BackgroundColorProperty.Value;
        if (!(bool)IsBackgroundVisibleProperty.Value && AlphaChannelService.IsAlphaChannelNotEmpty(rgb))
        {
            BackgroundColorProperty.Value = AlphaChannelService.ChangeAlphaChannelToMin(rgb);
        }
    }

    /// <summary>
    /// Sector ellipses hide the full circle, except in Dial mode, where the circle is shown.
    /// </summary>
    public bool IsCircleVisible =>
        !IsSector || (SpeedometerTemplate)SpeedometerTemplateProperty.Value == SpeedometerTemplate.Dial;

    /// <summary>
    /// The base handling runs first. Only changes that affect history are mirrored into the two
    /// angle properties, and those writes can in turn reach the angle handlers.
    /// </summary>
    protected override void OnEllipseDataChanged(object sender, PropertyValueEventArgs e)
    {
        base.OnEllipseDataChanged(sender, e);
        if (!e.AffectsHistory)
        {
            return;
        }

        SectorBeginAngleProperty.SetValue(Ellipse.SectorBeginAngle, affectsHistory: true);
        SectorEndAngleProperty.SetValue(Ellipse.SectorEndAngle, affectsHistory: true);
    }

    /// <summary>
    /// Only the Sector template breaks the square; Circle and Dial report true.
    /// </summary>
    public override bool IsWidthEqualHeight => SpeedometerTemplateProperty.Value is not SpeedometerTemplate.Sector;

    /// <summary>
    /// In Sector mode the arc size and center come from the tracked circle instead of from the box.
    /// </summary>
    public override Size ArcSize => !IsWidthEqualHeight ? new Size(_sectorRadius, _sectorRadius) : base.ArcSize;

    public override Point EllipseCenter => !IsWidthEqualHeight ? _sectorCenter : base.EllipseCenter;

    /// <summary>
    /// The sector angle is shifted by -90 degrees before it is passed to GetPointOnCircle;
    /// ArcEndPoint below does the same for the end angle.
    /// </summary>
    public override Point ArcStartPoint
    {
        get { return _mathService.GetPointOnCircle(EllipseCenter, Radius, Ellipse.SectorBeginAngle - 90); }
    }

    public override Point ArcEndPoint
    {
        get { return _mathService.GetPointOnCircle(EllipseCenter, Radius, Ellipse.SectorEndAngle - 90); }
    }

    /// <summary>
    /// Sector mode uses the tracked radius, and the other modes use the smaller side of ArcSize.
    /// </summary>
    private double Radius => !IsWidthEqualHeight ? _sectorRadius : Math.Min(ArcSize.Height, ArcSize.Width);

    /// <summary>
    /// Applies an ellipse type set through its property. Unlike the template handler, it does not
    /// touch the angles or recalculate the components.
    /// </summary>
    protected override void OnEllipseTypeChanged(object sender, PropertyValueEventArgs e)
    {
        var value = (EllipseType)EllipseTypeProperty.Value;
        Ellipse.Type = value;

        if (Ellipse.Type == EllipseType.Sector)
        {
            Model.ShowProperty(SectorBeginAngleProperty);
            Model.ShowProperty(SectorEndAngleProperty);
        }
        else
        {
            Model.CollapseProperty(SectorBeginAngleProperty);
            Model.CollapseProperty(SectorEndAngleProperty);
        }

        OnPropertyChanged(nameof(IsCircleVisible));
        NotifyEllipseTypeChanged(this, e);
        Messenger.Send(new PropertyVisibilityChangedMessage(Model.Id));
    }

    /// <summary>
    /// Passes the new type and the names of the six scale and alarm properties to the service, and
    /// its boolean result decides the outcome. On success the labels are rebuilt with the new
    /// zero-hiding rule. Otherwise the change is cancelled and nothing here is updated.
    /// </summary>
    private void OnVariableTypeChanging(object sender, ValueChangingEventArgs e)
    {
        var canChange = _changeVariableTypeService.ChangeProperty(Model, (VariableType)e.NewValue,
            "BeginScale",
            "EndScale",
            "AlarmLoLoLimitation",
            "AlarmLowLimitation",
            "AlarmHighLimitation",
            "AlarmHiHiLimitation");
        if (canChange)
        {
            _properties.Labels.HideInsignificantZeros = e.NewValue is not VariableType.FloatingPoint;
            _componentsCalculator.UpdateLabels(_properties, Ticks, Labels);
        }

        e.Canceled = !canChange;
    }

    /// <summary>
    /// Full rebuild in dependency order: ticks, then labels from those ticks, then tick colors on
    /// the new ticks, then all segments, then the needle.
    /// </summary>
    private void UpdateSpeedometerComponents()
    {
        _componentsCalculator.UpdateTicksCollection(_properties, Ticks);
        _componentsCalculator.UpdateLabels(_properties, Ticks, Labels);
        UpdateTicksColor();
        _componentsCalculator.UpdateSegments(_properties, Segments, SpeedometerSegmentModel.AllSegmentTypes);
        _componentsCalculator.UpdateNeedle(_properties, Needle);
    }

    /// <summary>
    /// Sets the stroke of each segment whose type is listed. Default takes the default range color,
    /// Low and High the warning color, and LoLo and HiHi the critical color; any other enum value
    /// throws.
    /// </summary>
    private void UpdateSegmentsColors(params SegmentType[] segmentTypes)
    {
        foreach (var segment in Segments.Where(s => segmentTypes.Contains(s.Type)))
        {
            Color color = segment.Type switch
            {
                SegmentType.Default => ConvertToColor(DefaultRangeColorProperty.Value),
                SegmentType.Low => ConvertToColor(WarningRangeColorProperty.Value),
                SegmentType.High => ConvertToColor(WarningRangeColorProperty.Value),
                SegmentType.LoLo => ConvertToColor(CriticalRangeColorProperty.Value),
                SegmentType.HiHi => ConvertToColor(CriticalRangeColorProperty.Value),
                _ => throw new ArgumentOutOfRangeException(nameof(SpeedometerSegmentModel.Type))
            };

            segment.Stroke = color;
        }
    }

    /// <summary>
    /// Colors each tick by where its value falls between the scale ends and the alarm limits,
    /// checking the critical bands first. Take scale 0 to 100 with LoLo 10, Low 20, High 80 and
    /// HiHi 90. Ticks from 0 to 10 and from 90 to 100 are critical, ticks above 10 up to 20 and
    /// from 80 to below 90 are warning, and the rest are default. So tick 10 is critical, 20
    /// warning, 80 warning and 90 critical.
    /// </summary>
    private void UpdateTicksColor()
    {
        var scaleBegin = _properties.Component.MinValue;
        var scaleEnd = _properties.Component.MaxValue;
        var alarmHiHi = _properties.Segments.AlarmHiHiLimitation;
        var alarmHigh = _properties.Segments.AlarmHighLimitation;
        var alarmLow = _properties.Segments.AlarmLowLimitation;
        var alarmLoLo = _properties.Segments.AlarmLoLoLimitation;

        // These colors are read through the null fallback, while UpdateSegmentsColors reads Value
        // directly.
        var defaultColor = GetPropertyValueOrDefault(DefaultRangeColorProperty, ConvertToColor);
        var warningColor = GetPropertyValueOrDefault(WarningRangeColorProperty, ConvertToColor);
        var criticalColor = GetPropertyValueOrDefault(CriticalRangeColorProperty, ConvertToColor);

        foreach (var tick in Ticks)
        {
            var value = tick.Value;
            Color color;
            if (value >= scaleBegin && value <= alarmLoLo)
            {
                color = criticalColor;
            }
            else if (value >= alarmHiHi && value <= scaleEnd)
            {
                color = criticalColor;
            }
            else if (value > alarmLoLo && value <= alarmLow)
            {
                color = warningColor;
            }
            else if (value >= alarmHigh && value < alarmHiHi)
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
    /// Unboxes the stored value as a long before converting it, so the property must hold a boxed
    /// long.
    /// </summary>
    private static Color ConvertToColor(object value) => ColorsConverter.ToMediaColor((long)value);

    /// <summary>
    /// Detaches the handlers listed here, including the base's ellipse type and ellipse data
    /// handlers, and then runs the base teardown.
    /// </summary>
    protected override void OnDeactivated()
    {
        EllipseTypeProperty.ValueChanged -= OnEllipseTypeChanged;
        EllipseDataProperty.ValueChanged -= OnEllipseDataChanged;
        SpeedometerTemplateProperty.ValueChanged -= OnSpeedometerTemplateChanged;
        CoordinateXProperty.ValueChanged -= OnCoordinatePropertyChanged;
        CoordinateYProperty.ValueChanged -= OnCoordinatePropertyChanged;
        WidthProperty.ValueChanged -= OnWidthChanged;
        HeightProperty.ValueChanged -= OnHeightChanged;
        SectorBeginAngleProperty.ValueChanged -= OnSectorBeginAngleChanged;
        SectorEndAngleProperty.ValueChanged -= OnSectorEndAngleChanged;
        NeedleThicknessProperty.ValueChanged -= OnNeedleThicknessChanged;
        NeedleColorProperty.ValueChanged -= OnNeedleColorChanged;
        SegmentThicknessProperty.ValueChanged -= OnSegmentThicknessChanged;
        CriticalRangeColorProperty.ValueChanged -= OnCriticalRangeColorChanged;
        WarningRangeColorProperty.ValueChanged -= OnWarningRangeColorChanged;
        DefaultRangeColorProperty.ValueChanged -= OnDefaultRangeColorChanged;
        BeginScaleProperty.ValueChanged -= OnBeginScaleChanged;
        EndScaleProperty.ValueChanged -= OnEndScaleChanged;
        AlarmLoLoLimitationProperty.ValueChanged -= OnAlarmLoLoLimitationChanged;
        AlarmLowLimitationProperty.ValueChanged -= OnAlarmLowLimitationChanged;
        AlarmHighLimitationProperty.ValueChanged -= OnAlarmHighLimitationChanged;
        AlarmHiHiLimitationProperty.ValueChanged -= OnAlarmHiHiLimitationChanged;
        TickThicknessProperty.ValueChanged -= OnTickThicknessChanged;
        MajorTicksLengthPercentProperty.ValueChanged -= OnMajorTicksLengthPercentChanged;
        MajorTicksCountProperty.ValueChanged -= OnMajorTicksCountChanged;
        AdditionalTicksCountForEditorProperty.ValueChanged -= OnAdditionalTicksCountChanged;
        SegmentValuesVisiblilityProperty.ValueChanged -= OnSegmentValuesVisibilityChanged;
        SpeedometerSegmentValuesFontSizeProperty.ValueChanged -= OnSegmentValuesFontSizeChanged;
        SpeedometerSegmentValuesForegroundProperty.ValueChanged -= OnSegmentValuesForegroundChanged;
        SpeedometerSegmentValuesPrecisionProperty.ValueChanged -= OnSegmentValuesPrecisionChanged;
        VariableTypeProperty.ValueChanging -= OnVariableTypeChanging;
        BackgroundColorProperty.ValueChanged -= OnBackgroundColorChanged;
        IsBackgroundVisibleProperty.ValueChanged -= OnBackgroundVisibilityChanged;

        base.OnDeactivated();
    }

    /// <summary>
    /// Empty override, so the base implementation does nothing for this control.
    /// </summary>
    protected override void ChangeNameIfDefault()
    {
    }

    /// <summary>
    /// Generated hook for IsActive. Both color getters depend on it, so their notifications are
    /// raised. The mismatch flag in _properties is set to the opposite value, and then every
    /// component is recalculated.
    /// </summary>
    partial void OnIsActiveChanged(bool value)
    {
        OnPropertyChanged(nameof(BorderColor));
        OnPropertyChanged(nameof(BackgroundColor));
        _properties.Component.IsValueRangeMismatch = !value;
        UpdateSpeedometerComponents();
    }
}
