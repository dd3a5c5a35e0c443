/*
 * Presents an ellipse-shaped control that can be a full ellipse or a sector, and supplies the
 * geometry needed to draw the sector's arc. EllipseData's Type is kept in step with the
 * EllipseType property, switching to a sector resets its angles, and the fill flag drives the
 * alpha channel of both colors. Width and Height changes go to the EqualResizeControlPresenter and
 * also refresh the arc bindings. Angle edits are bracketed by NotifyAngleChangingStarted and
 * NotifyAngleChangingFinished. Every handler attached in the constructor is detached in
 * OnDeactivated.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.General;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

public class EllipseViewModel : VisualControlViewModel
{
    protected readonly IVariableSelector VariableSelector;
    protected readonly EqualResizeControlPresenter _presenter;
    protected readonly BasePropertyElement WidthProperty;
    protected readonly BasePropertyElement HeightProperty;
    protected readonly ChangeAlphaChannelService AlphaChannelService;
    protected readonly SectorHelperService SectorHelperService;
    protected readonly BasePropertyElement NameProperty;
    protected readonly BasePropertyElement IsFilledProperty;
    protected readonly BasePropertyElement ColorTrueProperty;
    protected readonly BasePropertyElement ColorFalseProperty;
    protected readonly BasePropertyElement EllipseTypeProperty;
    protected readonly BasePropertyElement ShapeThicknessProperty;
    protected readonly PropertyEllipse EllipseDataProperty;
    /// <summary>
    /// Sector angles applied when the type switches to Sector; they are stored as int, and 0 and
    /// 315 carry no fraction to lose.
    /// </summary>
    private const double DefaultBeginAngle = 0;
    private const double DefaultEndAngle = 315;

    public event EventHandler EllipseTypeChanged;

    public event EventHandler EllipseAngleChanged;

    public EllipseData Ellipse => EllipseDataProperty.Ellipse;

    /// <summary>
    /// True for the Ellipse and Sector types and false for every other EllipseType.
    /// </summary>
    public virtual bool IsWidthEqualHeight => Ellipse.Type is EllipseType.Ellipse or EllipseType.Sector;

    public bool IsSector => Ellipse.IsSector;

    public EllipseViewModel(VisualControlModel model, EqualResizeControlPresenter presenter,
        IReadOnlyThemeManager themeManager, IVariableSelector variableSelector,
        ChangeAlphaChannelService changeAlphaChannelService, SectorHelperService sectorHelperService) : base(model,
        themeManager)
    {
        WidthProperty = GetProperty(nameof(Width));
        HeightProperty = GetProperty(nameof(Height));
        NameProperty = GetProperty("Name");
        IsFilledProperty = GetProperty("IsFilled");
        ColorTrueProperty = GetProperty("Color");
        ColorFalseProperty = GetProperty("ColorFalse");
        EllipseTypeProperty = GetProperty(nameof(EllipseType));
        ShapeThicknessProperty = GetProperty(nameof(ShapeThickness));
        EllipseDataProperty = model.GetProperty<PropertyEllipse>(nameof(EllipseData));
        _presenter = presenter;

        VariableSelector = variableSelector;
        AlphaChannelService = changeAlphaChannelService;
        SectorHelperService = sectorHelperService;
        EllipseDataProperty.ValueChanged += OnEllipseDataChanged;
        IsFilledProperty.ValueChanged += OnIsFilledChanged;
        ColorFalseProperty.ValueChanged += OnColorFalseValueChanged;
        ColorTrueProperty.ValueChanged += OnColorTrueValueChanged;
        EllipseTypeProperty.ValueChanged += OnEllipseTypeChanged;
        WidthProperty.ValueChanged += _presenter.OnWidthValueChanged;
        HeightProperty.ValueChanged += _presenter.OnHeightValueChanged;
        // The type is copied once here because OnEllipseTypeChanged only runs on later changes.
        Ellipse.Type = (EllipseType)EllipseTypeProperty.Value;
        DoubleClickCommand = new RelayCommand(OnDoubleSelectVariableClick);
        ChangeNameIfDefault();
    }

    protected virtual void ChangeNameIfDefault()
    {
        // A name that differs from the default is kept; only a name still at its default is
        // replaced by the type's display name.
        if (NameProperty.Value != NameProperty.DefaultValue)
        {
            return;
        }

        var type = (EllipseType)EllipseTypeProperty.Value;
        NameProperty.SetValue(type.ToDisplayName(), true, true);
    }

    public override double Width
    {
        get => base.Width;
        set
        {
            base.Width = value;
            // Arc points depend on the size, so each resize re-raises the sector bindings.
            NotifySectorPropertiesChanged();
        }
    }

    public override double Height
    {
        get => base.Height;
        set
        {
            base.Height = value;
            NotifySectorPropertiesChanged();
        }
    }

    protected virtual void OnEllipseDataChanged(object sender, PropertyValueEventArgs e)
    {
        EllipseAngleChanged?.Invoke(this, e);
        Messenger.Send(new NestedPropertyChanged(false));
    }

    protected virtual void OnEllipseTypeChanged(object sender, PropertyValueEventArgs e)
    {
        var ellipseType = (EllipseType)EllipseTypeProperty.Value;
        Ellipse.Type = ellipseType;
        // Entering Sector always starts from 0 to 315 degrees and discards any earlier angles.
        if (Ellipse.Type == EllipseType.Sector)
        {
            Ellipse.SectorBeginAngle = (int)DefaultBeginAngle;
            Ellipse.SectorEndAngle = (int)DefaultEndAngle;
            NotifySectorPropertiesChanged();
        }

        // Unlike ChangeNameIfDefault, a type change renames the control even if a custom name was
        // set.
        NameProperty.SetValue(ellipseType.ToDisplayName(), true, true);
        OnPropertyChanged(nameof(IsSector));
        NotifyEllipseTypeChanged(this, e);
    }

    protected void NotifyEllipseTypeChanged(object sender, PropertyValueEventArgs e)
    {
        EllipseTypeChanged?.Invoke(this, e);
    }

    private void OnIsFilledChanged(object sender, PropertyValueEventArgs e)
    {
        // A filled shape gets full alpha on both colors and an unfilled one gets the minimum, so
        // turning fill off makes both colors transparent.
        var isFilled = (bool)IsFilledProperty.Value;

        void ChangeColorAlphaChannel(BasePropertyElement colorProperty)
        {
            var colorARGB = (long)colorProperty.Value;
            colorProperty.Value = isFilled
                ? AlphaChannelService.ChangeAlphaChannelToMax(colorARGB)
                : AlphaChannelService.ChangeAlphaChannelToMin(colorARGB);
        }

        ChangeColorAlphaChannel(ColorFalseProperty);
        ChangeColorAlphaChannel(ColorTrueProperty);
    }

    private void OnColorFalseValueChanged(object sender, PropertyValueEventArgs e)
    {
        SetAlphaChannelToZeroIfNoFill(ColorFalseProperty);
    }

    private void OnColorTrueValueChanged(object sender, PropertyValueEventArgs e)
    {
        SetAlphaChannelToZeroIfNoFill(ColorTrueProperty);
    }

    private void SetAlphaChannelToZeroIfNoFill(BasePropertyElement colorProperty)
    {
        var colorARGB = (long)colorProperty.Value;
        // Nothing changes while the shape is filled or when the alpha is already empty; otherwise
        // a newly chosen color on an unfilled shape has its alpha forced to the minimum, which
        // keeps the shape unfilled.
        if ((bool)IsFilledProperty.Value || !AlphaChannelService.IsAlphaChannelNotEmpty(colorARGB))
        {
            return;
        }

        colorProperty.Value = AlphaChannelService.ChangeAlphaChannelToMin(colorARGB);
    }

    protected virtual void OnDoubleSelectVariableClick()
    {
        // Only a model whose variable is a BasePropertyElement can have its variable chosen this
        // way.
        if (Model.Variable() is not BasePropertyElement variableProperty)
        {
            return;
        }

        var variable = VariablePropertyEditor.SelectVariable(variableProperty.Value as IVariable, variableProperty,
            Model, VariableSelector);
        variableProperty.Value = variable;
    }

    /// <summary>
    /// The active color is the ColorFalse value, converted from its stored long ARGB form.
    /// </summary>
    public override Color ActiveColor => ColorsConverter.ToMediaColor((long)ColorFalseProperty.Value);

    public int ShapeThickness => Convert.ToInt32(ShapeThicknessProperty.Value);

    public virtual void SetStartAngle(double angle)
    {
        // The cast to ushort drops the fraction, so 45.9 degrees is stored as 45.
        Ellipse.SectorBeginAngle = (ushort)angle;
        NotifySectorPropertiesChanged();
    }

    public virtual void SetEndAngle(double angle)
    {
        Ellipse.SectorEndAngle = (ushort)angle;
        NotifySectorPropertiesChanged();
    }

    public void NotifyAngleChangingStarted()
    {
        // Call before an angle drag. SetStartAngle and SetEndAngle change Ellipse directly, and
        // NotifyAngleChangingFinished raises one nested notification for the whole drag.
        EllipseDataProperty.StoreCurrentState();
    }

    public void NotifyAngleChangingFinished()
    {
        EllipseDataProperty.NotifyNestedPropertyChanged();
    }

    protected void NotifySectorPropertiesChanged()
    {
        // Non-sector shapes draw no arc, so their arc bindings are not refreshed.
        if (!IsSector)
        {
            return;
        }

        OnPropertyChanged(nameof(EllipseCenter));
        OnPropertyChanged(nameof(ArcSize));
        OnPropertyChanged(nameof(ArcStartPoint));
        OnPropertyChanged(nameof(ArcEndPoint));
        OnPropertyChanged(nameof(IsLargeArc));
    }

    /// <summary>
    /// Twice the shape thickness; for example, 3 gives 6.
    /// </summary>
    public int SectorThickness => ShapeThickness * 2;

    /// <summary>
    /// The centre is relative to the control's top-left corner; a 100 by 60 control gives (50, 30).
    /// </summary>
    public virtual Point EllipseCenter => new(RadiusX, RadiusY);

    public double RadiusX => Width / 2;

    public double RadiusY => Height / 2;

    public virtual Size ArcSize => new(RadiusX, RadiusY);

    public virtual Point ArcStartPoint =>
        SectorHelperService.GetPointOnEllipseByAngle(Ellipse.SectorBeginAngle, Width, Height);

    public virtual Point ArcEndPoint =>
        SectorHelperService.GetPointOnEllipseByAngle(Ellipse.SectorEndAngle, Width, Height);

    public bool IsLargeArc
    {
        get
        {
            // Angles wrap at 360. Begin 300 and end 45 give -255 + 360 = 105, a small arc. Begin 0
            // and end 315 give 315, a large arc. A difference of exactly 180 counts as small.
            var angleDifference = Ellipse.SectorEndAngle - Ellipse.SectorBeginAngle;
            if (angleDifference < 0)
            {
                angleDifference += 360;
            }

            return angleDifference > 180;
        }
    }

    protected override void OnDeactivated()
    {
        IsFilledProperty.ValueChanged -= OnIsFilledChanged;
        ColorTrueProperty.ValueChanged -= OnColorTrueValueChanged;
        ColorFalseProperty.ValueChanged -= OnColorFalseValueChanged;
        EllipseTypeProperty.ValueChanged -= OnEllipseTypeChanged;
        EllipseDataProperty.ValueChanged -= OnEllipseDataChanged;
        WidthProperty.ValueChanged -= _presenter.OnWidthValueChanged;
        HeightProperty.ValueChanged -= _presenter.OnHeightValueChanged;
        base.OnDeactivated();
    }
}
