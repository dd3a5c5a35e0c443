/*
 * Drives a gauge in simulation mode. The constructor reads the control's saved properties, works
 * out the circle or sector geometry and packs everything into a shared properties object. A
 * components calculator turns that object into the tick, label, segment and needle models the view
 * binds to. Incoming variable values arrive through UpdateValue, which dispatches them by variable
 * id to handlers built once in the constructor. Each handler stores its number both in its own
 * property and in the shared object, then redraws only the parts it touches. Scale bounds and the
 * needle value are checked by EnsureActive first: while the range is empty or not finite, the
 * gauge is dimmed and redraws are skipped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators;
using SpeedometerCalculationProperties = Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer;
using Jalmenex.LibraryGraphDisplay.Simulation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation;

public class SpeedometerSimulationViewModel : VariableBindedControlSimulationViewModel
{
    public SpeedometerSimulationViewModel(
        VisualControlModel control,
        IReadOnlyThemeManager themeManager,
        ISimulationService simulationService)
        : base(control, themeManager, simulationService)
    {
        // The math service is created first because both the geometry below and the components
        // calculator use it.
        _mathService = new SpeedometerComponentMathService();

        VariableType = GetPropertyValue<VariableType>(nameof(VariableType));

        Template = GetPropertyValue<SpeedometerTemplate>(nameof(SpeedometerTemplate));

        ShapeThickness = GetPropertyValue<int>(nameof(ShapeThickness));
        // Convert.ToUInt16 throws OverflowException for a stored angle that is negative or above
        // 65535.
        SectorBeginAngle = Convert.ToUInt16(GetPropertyValue(nameof(SectorBeginAngle)));
        SectorEndAngle = Convert.ToUInt16(GetPropertyValue(nameof(SectorEndAngle)));

        // The Sector template fits a partial circle into the control box through the math service.
        // Any other template centres a full circle whose radius is half the smaller side; for
        // example, a 200 by 120 box gives radius 60 at (100, 60).
        if (Template == SpeedometerTemplate.Sector)
        {
            var (center, radius) =
                _mathService.RecalcCircleAfterResize(new Size(Width, Height), SectorBeginAngle, SectorEndAngle);
            Radius = radius;
            EllipseCenter = center;
        }
        else
        {
            Radius = Math.Min(Width / 2, Height / 2);
            EllipseCenter = new Point(Width / 2, Height / 2);
        }

        // Both arc ends share the gauge's centre and radius, and their angles are shifted back by
        // 90 degrees before being passed to GetPointOnCircle.
        ArcStartPoint = _mathService.GetPointOnCircle(EllipseCenter, Radius, SectorBeginAngle - 90);
        ArcEndPoint = _mathService.GetPointOnCircle(EllipseCenter, Radius, SectorEndAngle - 90);
        // Subtracting two ushort values yields an int, so a sector that wraps past 0 gives a
        // negative span, which is corrected by adding 360. Begin 300 and end 60 give -240, then
        // 120, a small arc. Begin 45 and end 315 give 270, a large arc.
        var arcAngleRange = SectorEndAngle - SectorBeginAngle;
        if (arcAngleRange < 0)
            arcAngleRange += 360;
        // Only a span above 180 degrees sets IsLargeArc; exactly 180 counts as small.
        IsLargeArc = arcAngleRange > 180;

        _background = GetPropertyValue<long>("BackgroundColor").ToMediaColor();

        NeedleThickness = GetPropertyValue<int>(nameof(NeedleThickness));
        NeedleColor = GetPropertyValue<long>(nameof(NeedleColor)).ToMediaColor();

        SegmentThickness = GetPropertyValue<int>("SpeedometerSegmentThickness");
        CriticalRangeColor = GetPropertyValue<long>(nameof(CriticalRangeColor)).ToMediaColor();
        WarningRangeColor = GetPropertyValue<long>(nameof(WarningRangeColor)).ToMediaColor();
        DefaultRangeColor = GetPropertyValue<long>(nameof(DefaultRangeColor)).ToMediaColor();

        // Each scale bound and alarm limit is stored as a constant plus an optional variable id.
        // The constant becomes both the current value and its Default copy, while an id lets a
        // simulation variable overwrite the current value later.
        var beginScaleState = GetPropertyValue<ConstantOptionalVariableState>(nameof(BeginScale));
        BeginScale = DefaultBeginScale = beginScaleState.Constant;
        BeginScaleVariableId = beginScaleState.GetVariableId();

        var endScaleState = GetPropertyValue<ConstantOptionalVariableState>(nameof(EndScale));
        EndScale = DefaultEndScale = endScaleState.Constant;
        EndScaleVariableId = endScaleState.GetVariableId();

        var alarmLoLoLimitationState =
            GetPropertyValue<ConstantOptionalVariableState>(nameof(AlarmLoLoLimitation));
        AlarmLoLoLimitation = DefaultAlarmLoLoLimitation = alarmLoLoLimitationState.Constant;
        AlarmLoLoLimitationVariableId = alarmLoLoLimitationState.GetVariableId();

        var alarmLowLimitationState =
            GetPropertyValue<ConstantOptionalVariableState>(nameof(AlarmLowLimitation));
        AlarmLowLimitation = DefaultAlarmLowLimitation = alarmLowLimitationState.Constant;
        AlarmLowLimitationVariableId = alarmLowLimitationState.GetVariableId();

        var alarmHighLimitationState =
            GetPropertyValue<ConstantOptionalVariableState>(nameof(AlarmHighLimitation));
        AlarmHighLimitation = DefaultAlarmHighLimitation = alarmHighLimitationState.Constant;
        AlarmHighLimitationVariableId = alarmHighLimitationState.GetVariableId();

        var alarmHiHiLimitationState =
            GetPropertyValue<ConstantOptionalVariableState>(nameof(AlarmHiHiLimitation));
        AlarmHiHiLimitation = DefaultAlarmHiHiLimitation = alarmHiHiLimitationState.Constant;
        AlarmHiHiLimitationVariableId = alarmHiHiLimitationState.GetVariableId();

        // Keeps only the ids of the bound properties, dropping nulls and duplicates, so
        // UpdateValue can tell whether an incoming variable moves a limit. The Cast to Guid is
        // valid only because nulls were removed first.
        LimitationsVariableIds = new[]
        {
            BeginScaleVariableId,
            EndScaleVariableId,
            AlarmLoLoLimitationVariableId,
            AlarmLowLimitationVariableId,
            AlarmHighLimitationVariableId,
            AlarmHiHiLimitationVariableId,
        }.Where(el => el.HasValue).Distinct().Cast<Guid>().ToArray();

        // Convert.ToInt16 throws OverflowException for a length outside the short range; the two
        // counts below use a plain (int) cast instead.
        MajorTicksLength = Convert.ToInt16(GetPropertyValue<long>("MajorTicksLengthPercent"));
        TickThickness = GetPropertyValue<int>("SpeedometerTickThickness");
        MajorTicksCount = (int) GetPropertyValue<long>(nameof(MajorTicksCount));
        AdditionalTicksCount = (int) GetPropertyValue<long>(nameof(AdditionalTicksCount));

        SegmentValuesVisibility = GetPropertyValue<bool>("IsSegmentValuesVisible");

        SpeedometerSegmentValuesFontSize = GetPropertyValue<int>(nameof(FontSize));
        SpeedometerSegmentValuesForeground = GetPropertyValue<long>("Foreground").ToMediaColor();
        SpeedometerSegmentValuesPrecision = Convert.ToInt32(GetPropertyValue("Precision"));

        IsBackgroundVisible = GetPropertyValue<bool>(nameof(IsBackgroundVisible));

        // Handlers are built only after every variable id has been read, because the builder
        // checks those ids to decide which handlers to add.
        _variableChangedActions = BuildHandlerCollection();

        // The needle starts at the beginning of the scale. This must be set before the properties
        // object is built, since that object copies _value as the needle's current value.
        _value = BeginScale;
        _properties = BuildSpeedometerProperties();
        _componentsCalculator = new SpeedometerComponentsCalculator(_mathService);

        // Because _isActive starts true, EnsureActive returns true here only when the configured
        // range or value is invalid. In that case it has already switched to inactive and rebuilt
        // every component through OnIsActiveChanged, so the build below is skipped rather than run
        // twice. With valid input it returns false and the build runs once.
        if (EnsureActive())
            return;

        // UpdateLabels takes the freshly built Ticks as input, so ticks must be updated before
        // labels.
        _componentsCalculator.UpdateTicksCollection(_properties, Ticks);
        _componentsCalculator.UpdateLabels(_properties, Ticks, Labels);
        _componentsCalculator.UpdateSegments(_properties, Segments, SpeedometerSegmentModel.AllSegmentTypes);
        _componentsCalculator.UpdateNeedle(_properties, Needle);

        // Coloring runs after the geometry pass because UpdateTicksColor reads the values of the
        // ticks just produced.
        UpdateTicksColor();
        UpdateSegmentsColors(SpeedometerSegmentModel.AllSegmentTypes);

        Needle.Color = NeedleColor;
    }

    #region Private attributes

    /// <summary>
    /// Holds the undimmed background; the Background getter derives the dimmed form from it on each
    /// read.
    /// </summary>
    private Color _background;
    private float _beginScale;
    private float _endScale;
    private float _alarmLoLoLimitation;
    private float _alarmLowLimitation;
    private float _alarmHighLimitation;
    private float _alarmHiHiLimitation;
    /// <summary>
    /// Latest needle value, kept here so EnsureActive can check it for NaN.
    /// </summary>
    private float _value;
    /// <summary>
    /// Pairs of variable id and handler. One id can appear more than once when a single variable is
    /// bound to several properties, and UpdateValue then runs every matching handler.
    /// </summary>
    private readonly IReadOnlyCollection<(Guid vId, Action<object> handler)> _variableChangedActions;
    private readonly SpeedometerComponentMathService _mathService;
    private readonly SpeedometerComponentsCalculator _componentsCalculator;
    /// <summary>
    /// Shared, mutable input for every calculator call. Handlers edit its parts in place, so it
    /// must stay in step with this class's properties.
    /// </summary>
    private readonly SpeedometerCalculationProperties.SpeedometerProperties _properties;
    /// <summary>
    /// Starts true so that the first EnsureActive call reports a change only when the gauge must
    /// become inactive.
    /// </summary>
    private bool _isActive = true;

    #endregion

    #region Public properties

    public ObservableCollection<SpeedometerTickModel> Ticks { get; } = new();

    public ObservableCollection<SpeedometerLabelModel> Labels { get; } = new();

    /// <summary>
    /// Holds one segment for each of the five types that UpdateSegmentsColors maps to a color.
    /// </summary>
    public ObservableCollection<SpeedometerSegmentModel> Segments { get; } = new()
    {
        new SpeedometerSegmentModel { Type = SegmentType.Default },
        new SpeedometerSegmentModel { Type = SegmentType.Low },
        new SpeedometerSegmentModel { Type = SegmentType.High },
        new SpeedometerSegmentModel { Type = SegmentType.LoLo },
        new SpeedometerSegmentModel { Type = SegmentType.HiHi },
    };

    public SpeedometerNeedleModel Needle { get; set; } = new();

    /// <summary>
    /// While inactive, the alpha is halved and the color channels are kept; for example, an opaque
    /// border at ScA 1.0 is shown at ScA 0.5.
    /// </summary>
    public override Color BorderColor
    {
        get
        {
            var originalColor = base.BorderColor;
            if (!_isActive)
                return Color.FromScRgb(originalColor.ScA / 2, originalColor.ScR, originalColor.ScG, originalColor.ScB);
            return originalColor;
        }
    }

    /// <summary>
    /// Uses the same dimming rule as BorderColor, applied to the stored background.
    /// </summary>
    public Color Background
    {
        get
        {
            if (!_isActive)
                return Color.FromScRgb(_background.ScA / 2, _background.ScR, _background.ScG, _background.ScB);
            return _background;
        }
    }

    /// <summary>
    /// The base runs first, then every handler registered for this id. Tick colors are recomputed
    /// last, so they see any limit the handlers just stored. A variable with no handler only
    /// reaches the base.
    /// </summary>
    internal override void UpdateValue(Guid variable, object value)
    {
        base.UpdateValue(variable, value);

        foreach (var (_, handler) in _variableChangedActions.Where(el => el.vId == variable))
            handler(value);

        if (LimitationsVariableIds.Contains(variable))
            UpdateTicksColor();
    }

    /// <summary>
    /// The Default values keep the configured constants; variable updates never change them.
    /// </summary>
    private float DefaultBeginScale { get; }

    public float DefaultEndScale { get; }

    public float DefaultAlarmLoLoLimitation { get; }

    public float DefaultAlarmLowLimitation { get; }

    public float DefaultAlarmHighLimitation { get; }

    public float DefaultAlarmHiHiLimitation { get; }

    #endregion

    #region Private methods

    /// <summary>
    /// Value and visibility handlers are always registered. Scale and alarm handlers are added only
    /// for properties bound to a variable, so unbound constants stay fixed during simulation.
    /// </summary>
    private IReadOnlyCollection<(Guid vId, Action<object> handler)> BuildHandlerCollection()
    {
        var result = new List<(Guid vId, Action<object> handler)>
        {
            (ValueVariableId, ValueChanged),
            (VisibilityVariableId, VisibilityChanged),
        };

        // Local function that appends to result, skipping properties with no bound variable.
        void AddIfVariableIdHasValue(Guid? id, Action<object> handler)
        {
            if (id.HasValue)
                result.Add((id.Value, handler));
        }

        AddIfVariableIdHasValue(AlarmLoLoLimitationVariableId, AlarmLoLoLimitationChanged);
        AddIfVariableIdHasValue(AlarmLowLimitationVariableId, AlarmLowLimitationChanged);
        AddIfVariableIdHasValue(AlarmHighLimitationVariableId, AlarmHighLimitationChanged);
        AddIfVariableIdHasValue(AlarmHiHiLimitationVariableId, AlarmHiHiLimitationChanged);
        AddIfVariableIdHasValue(BeginScaleVariableId, BeginScaleChanged);
        AddIfVariableIdHasValue(EndScaleVariableId, EndScaleChanged);

        return result.AsReadOnly();
    }

    private SpeedometerCalculationProperties.SpeedometerProperties BuildSpeedometerProperties()
    {
        // The Dial template ignores SectorEndAngle and sweeps a full turn from the begin angle;
        // for example, begin 30 gives end 390. IsValueRangeMismatch is set when the scale is empty
        // or reversed, such as begin 50 with end 50 or end 10.
        var componentProperties = new SpeedometerCalculationProperties.SpeedometerComponentProperties
        {
            Center = EllipseCenter,
            Radius = Radius,
            BorderThickness = ShapeThickness,
            StartAngle = SectorBeginAngle,
            EndAngle = Template == SpeedometerTemplate.Dial ? SectorBeginAngle + 360 : SectorEndAngle,

            MinValue = BeginScale,
            MaxValue = EndScale,
            IsValueRangeMismatch = BeginScale >= EndScale,

            IsSector = Template == SpeedometerTemplate.Sector,
        };

        var ticksProperties = new SpeedometerCalculationProperties.SpeedometerTicksProperties
        {
            LengthInPercent = MajorTicksLength,
            Thickness = TickThickness,
            MajorCount = MajorTicksCount,
            AdditionalCount = AdditionalTicksCount,
            IsVisible = IsVisible,
        };

        // Labels show only when both the control and the segment values are visible. Insignificant
        // zeros are hidden for every variable type except SqlInt64.
        var labelsProperties = new SpeedometerCalculationProperties.SpeedometerLabelsProperties
        {
            FontSize = FontSize,
            IsVisible = IsVisible && SegmentValuesVisibility,
            Foreground = SpeedometerSegmentValuesForeground,
            Precision = SpeedometerSegmentValuesPrecision,
            HideInsignificantZeros = VariableType != VariableType.SqlInt64,
        };

        var segmentsProperties = new SpeedometerCalculationProperties.SpeedometerSegmentsProperties
        {
            Thickness = SegmentThickness,
            AlarmHiHiLimitation = AlarmHiHiLimitation,
            AlarmHighLimitation = AlarmHighLimitation,
            AlarmLowLimitation = AlarmLowLimitation,
            AlarmLoLoLimitation = AlarmLoLoLimitation,
            IsVisible = IsVisible,
        };

        // The needle takes _value, which equals BeginScale at construction.
        var needleProperties = new SpeedometerCalculationProperties.SpeedometerNeedleProperties
        {
            Width = NeedleThickness,
            Foreground = NeedleColor,
            CurrentValue = _value,
            IsVisible = IsVisible,
        };

        // The five parts are kept as separate objects so handlers can later change one part, such
        // as Segments or Needle, without rebuilding the rest.
        return new SpeedometerCalculationProperties.SpeedometerProperties(
            circle: componentProperties,
            ticks: ticksProperties,
            labels: labelsProperties,
            needle: needleProperties,
            segments: segmentsProperties);
    }

    /// <summary>
    /// Recolors only the listed segment types. Default gets the default color, Low and High the
    /// warning color, and LoLo and HiHi the critical color; any other type throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private void UpdateSegmentsColors(params SegmentType[] segmentTypes)
    {
        foreach (var segment in Segments.Where(s => segmentTypes.Contains(s.Type)))
        {
            segment.Stroke = segment.Type switch
            {
                SegmentType.Default => DefaultRangeColor,
                SegmentType.Low or SegmentType.High => WarningRangeColor,
                SegmentType.LoLo or SegmentType.HiHi => CriticalRangeColor,
                _ => throw new ArgumentOutOfRangeException(nameof(segment.Type)),
            };
        }
    }

    /// <summary>
    /// The arms are tested in order, so overlapping ranges resolve to critical. With begin 0, LoLo
    /// 10, Low 20, High 80, HiHi 90 and end 100, ticks at 10 and 90 are critical because the bounds
    /// are inclusive. Ticks at 15, 20 and 85 are warning, and 50 is default. A tick outside the
    /// scale and outside both warning bands gets the default color.
    /// </summary>
    private void UpdateTicksColor()
    {
        foreach (var sTick in Ticks)
        {
            // Цвет деления определяется его местоположением
            var currentColor = sTick.Value switch
            {
                var value when
                    value >= BeginScale && value <= AlarmLoLoLimitation ||
                    value >= AlarmHiHiLimitation && value <= EndScale
                => CriticalRangeColor,
                var value when
                    value > AlarmLoLoLimitation && value <= AlarmLowLimitation ||
                    value >= AlarmHighLimitation && value <= AlarmHiHiLimitation
                => WarningRangeColor,
                _
                => DefaultRangeColor,
            };
            // Every tick is reassigned on each call, so colors follow limit and scale changes
            // without tracking which ticks moved.
            sTick.Color = currentColor;
        }
    }

    /// <summary>
    /// Active means an ascending, non-empty scale with finite bounds and a needle value that is a
    /// number; an infinite value still counts as active. The infinity checks matter because, for
    /// example, negative infinity &lt; 100 is true. Returns true when inactive or when the state
    /// just flipped, telling callers to skip their redraw. A flip has already rebuilt everything,
    /// and an inactive gauge is not redrawn.
    /// </summary>
    private bool EnsureActive()
    {
        var newIsActiveValue = BeginScale < EndScale
                               && !double.IsNaN(BeginScale) && !double.IsInfinity(BeginScale)
                               && !double.IsNaN(EndScale) && !double.IsInfinity(EndScale)
                               && !double.IsNaN(_value);

        // The old state is kept so OnIsActiveChanged fires only on a real transition, not on every
        // call.
        var currentIsActiveValue = _isActive;
        _isActive = newIsActiveValue;

        if (currentIsActiveValue != newIsActiveValue)
            OnIsActiveChanged(newIsActiveValue);

        return _isActive == false || currentIsActiveValue != newIsActiveValue;
    }

    /// <summary>
    /// Every dimmed color is re-raised, and all components are rebuilt with the mismatch flag set
    /// to the opposite of the active state. The calculator then draws the gauge for the new state,
    /// and the segments get their colors, which a gauge built inactive has not had yet.
    /// </summary>
    private void OnIsActiveChanged(bool newIsActiveValue)
    {
        OnPropertyChanged(nameof(BorderColor));
        OnPropertyChanged("BackgroundColor");

        _properties.Component.IsValueRangeMismatch = !newIsActiveValue;
        _componentsCalculator.UpdateTicksCollection(_properties, Ticks);
        _componentsCalculator.UpdateLabels(_properties, Ticks, Labels);
        _componentsCalculator.UpdateSegments(_properties, Segments, SpeedometerSegmentModel.AllSegmentTypes);
        _componentsCalculator.UpdateNeedle(_properties, Needle);
        UpdateTicksColor();
        UpdateSegmentsColors(SpeedometerSegmentModel.AllSegmentTypes);
    }

    /// <summary>
    /// A scale change moves every tick, label, segment and the needle, so all are recomputed.
    /// Segment colors stay as they were, since they depend only on segment type and fixed colors.
    /// </summary>
    private void BeginScaleChanged(object newValue)
    {
        // Convert.ToSingle throws if the incoming object cannot be turned into a number.
        BeginScale = Convert.ToSingle(newValue);
        // The shared object is updated before EnsureActive, so a switch back to active inside
        // OnIsActiveChanged already draws with the new bound.
        _properties.Component.MinValue = BeginScale;

        if (EnsureActive())
            return;

        _componentsCalculator.UpdateTicksCollection(_properties, Ticks);
        _componentsCalculator.UpdateLabels(_properties, Ticks, Labels);
        _componentsCalculator.UpdateSegments(_properties, Segments, SpeedometerSegmentModel.AllSegmentTypes);
        _componentsCalculator.UpdateNeedle(_properties, Needle);
        UpdateTicksColor();
    }

    private void EndScaleChanged(object newValue)
    {
        // Mirrors BeginScaleChanged for the upper bound; for example, moving it from 100 to 0 with
        // begin 0 makes the gauge inactive.
        EndScale = Convert.ToSingle(newValue);
        _properties.Component.MaxValue = EndScale;

        if (EnsureActive())
            return;

        _componentsCalculator.UpdateTicksCollection(_properties, Ticks);
        _componentsCalculator.UpdateLabels(_properties, Ticks, Labels);
        _componentsCalculator.UpdateSegments(_properties, Segments, SpeedometerSegmentModel.AllSegmentTypes);
        _componentsCalculator.UpdateNeedle(_properties, Needle);
        UpdateTicksColor();
    }

    /// <summary>
    /// An alarm limit moves only its own segment and the tick colors. It does not go through
    /// EnsureActive, so it is applied even while the gauge is inactive.
    /// </summary>
    private void AlarmLoLoLimitationChanged(object newValue)
    {
        AlarmLoLoLimitation = Convert.ToSingle(newValue);
        _properties.Segments.AlarmLoLoLimitation = AlarmLoLoLimitation;
        _componentsCalculator.UpdateSegments(_properties, Segments, SegmentType.LoLo);
        UpdateTicksColor();
    }

    private void AlarmLowLimitationChanged(object newValue)
    {
        AlarmLowLimitation = Convert.ToSingle(newValue);
        _properties.Segments.AlarmLowLimitation = AlarmLowLimitation;
        _componentsCalculator.UpdateSegments(_properties, Segments, SegmentType.Low);
        UpdateTicksColor();
    }

    private void AlarmHighLimitationChanged(object newValue)
    {
        AlarmHighLimitation = Convert.ToSingle(newValue);
        _properties.Segments.AlarmHighLimitation = AlarmHighLimitation;
        _componentsCalculator.UpdateSegments(_properties, Segments, SegmentType.High);
        UpdateTicksColor();
    }

    private void AlarmHiHiLimitationChanged(object newValue)
    {
        AlarmHiHiLimitation = Convert.ToSingle(newValue);
        _properties.Segments.AlarmHiHiLimitation = AlarmHiHiLimitation;
        _componentsCalculator.UpdateSegments(_properties, Segments, SegmentType.HiHi);
        UpdateTicksColor();
    }

    /// <summary>
    /// A value change redraws only the needle. A NaN value deactivates the gauge, and the next
    /// numeric value reactivates it, which rebuilds everything in OnIsActiveChanged.
    /// </summary>
    private void ValueChanged(object newValue)
    {
        _value = Convert.ToSingle(newValue);
        _properties.Needle.CurrentValue = _value;

        if (EnsureActive())
            return;

        _componentsCalculator.UpdateNeedle(_properties, Needle);
    }

    /// <summary>
    /// Visibility is written both to the existing models, for an immediate effect, and to the
    /// shared object, so later recalculations keep it. Labels also require SegmentValuesVisibility.
    /// </summary>
    private void VisibilityChanged(object newValue)
    {
        var isVisible = Convert.ToBoolean(newValue);
        Ticks.ForEach(t => t.IsVisible = isVisible);
        Segments.ForEach(t => t.IsVisible = isVisible);
        Labels.ForEach(t => t.IsVisible = isVisible && SegmentValuesVisibility);
        Needle.IsVisible = isVisible;

        _properties.Ticks.IsVisible = isVisible;
        _properties.Segments.IsVisible = isVisible;
        _properties.Labels.IsVisible = isVisible && SegmentValuesVisibility;
        _properties.Needle.IsVisible = isVisible;

        // These two properties are computed from IsVisible, so the view is told to read them
        // again.
        OnPropertyChanged(nameof(IsSectorVisible));
        OnPropertyChanged(nameof(IsCircleVisible));
    }

    #endregion

    #region Public and internal properties

    /// <summary>
    /// Setters are private and raise change notifications; values come only from the constructor
    /// and the variable handlers.
    /// </summary>
    public float BeginScale
    {
        get => _beginScale;
        private set
        {
            _beginScale = value;
            OnPropertyChanged(nameof(BeginScale));
        }
    }

    public float EndScale
    {
        get => _endScale;
        private set
        {
            _endScale = value;
            OnPropertyChanged(nameof(EndScale));
        }
    }

    public float AlarmLoLoLimitation
    {
        get => _alarmLoLoLimitation;
        private set
        {
            _alarmLoLoLimitation = value;
            OnPropertyChanged(nameof(AlarmLoLoLimitation));
        }
    }

    public float AlarmLowLimitation
    {
        get => _alarmLowLimitation;
        private set
        {
            _alarmLowLimitation = value;
            OnPropertyChanged(nameof(AlarmLowLimitation));
        }
    }

    public float AlarmHighLimitation
    {
        get => _alarmHighLimitation;
        private set
        {
            _alarmHighLimitation = value;
            OnPropertyChanged(nameof(AlarmHighLimitation));
        }
    }

    public float AlarmHiHiLimitation
    {
        get => _alarmHiHiLimitation;
        private set
        {
            _alarmHiHiLimitation = value;
            OnPropertyChanged(nameof(AlarmHiHiLimitation));
        }
    }

    /// <summary>
    /// Angles are in degrees, as the 360 and 180 used for the arc span show.
    /// </summary>
    public ushort SectorBeginAngle { get; }

    public ushort SectorEndAngle { get; }

    public int NeedleThickness { get; }

    public Color NeedleColor { get; }

    public int SegmentThickness { get; }

    public Color CriticalRangeColor { get; }

    public Color WarningRangeColor { get; }

    public Color DefaultRangeColor { get; }

    public int TickThickness { get; }

    public int MajorTicksLength { get; }

    public int MajorTicksCount { get; }

    public int AdditionalTicksCount { get; }

    public bool SegmentValuesVisibility { get; }

    public int SpeedometerSegmentValuesFontSize { get; }

    public Color SpeedometerSegmentValuesForeground { get; }

    public int SpeedometerSegmentValuesPrecision { get; }

    public bool IsBackgroundVisible { get; }

    public SpeedometerTemplate Template { get; }

    public VariableType VariableType { get; }

    public Point EllipseCenter { get; }

    /// <summary>
    /// The arc uses the radius on both axes, so it stays circular.
    /// </summary>
    public Size ArcSize => new(Radius, Radius);

    public double Radius { get; }

    /// <summary>
    /// ArcStartPoint, ArcEndPoint and IsLargeArc are fixed in the constructor from the sector
    /// angles and do not follow later changes.
    /// </summary>
    public Point ArcStartPoint { get; init; }

    public Point ArcEndPoint { get; init; }

    public bool IsLargeArc { get; init; }

    public int ShapeThickness { get; set; }

    /// <summary>
    /// Twice the shape thickness; for example, 3 gives 6.
    /// </summary>
    public int SectorThickness => ShapeThickness * 2;

    /// <summary>
    /// The Circle template shows the circle, while Sector and Dial both use the sector shape. Both
    /// properties are false while the control is hidden.
    /// </summary>
    public bool IsCircleVisible => IsVisible && Template == SpeedometerTemplate.Circle;

    public bool IsSectorVisible => IsVisible && Template != SpeedometerTemplate.Circle;

    /// <summary>
    /// Null when the matching property is a plain constant rather than a bound variable.
    /// </summary>
    private Guid? BeginScaleVariableId { get; }

    private Guid? EndScaleVariableId { get; }

    private Guid? AlarmLoLoLimitationVariableId { get; }

    private Guid? AlarmLowLimitationVariableId { get; }

    private Guid? AlarmHighLimitationVariableId { get; }

    private Guid? AlarmHiHiLimitationVariableId { get; }

    /// <summary>
    /// Distinct non-null ids of the bound scale and alarm properties, built once in the
    /// constructor.
    /// </summary>
    private Guid[] LimitationsVariableIds { get; }

    #endregion
}
