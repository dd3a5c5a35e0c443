/*
 * View model for a button on the editor canvas. It reads the button's appearance from model
 * properties and leaves width, height and button-type changes to the presenter, which also
 * supplies padding, minimum height and the double-click action. The corner radius is held in a
 * local CornerRadius property that follows the model, is adjusted while resizing and is written
 * back in UpdateModelSizes. The handlers attached in the constructor are detached in
 * OnDeactivated.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Elements.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.Messages;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

public sealed class ButtonViewModel : VisualControlViewModel, IFlexibleResizeControl
{
    private readonly ButtonEditorPresenter _presenter;
    private readonly BasePropertyElement _fontSize;
    private readonly BasePropertyElement _cornerRadius;
    private readonly BasePropertyElement _widthProperty;
    private readonly BasePropertyElement _heightProperty;
    private readonly BasePropertyElement _textFalseProperty;
    private readonly BasePropertyElement _buttonTypeProperty;
    private readonly BasePropertyElement _colorFalseProperty;
    private readonly BasePropertyElement _lineColorFalseProperty;
    private readonly BasePropertyElement _shapeThicknessProperty;
    private readonly BasePropertyElement _verticalAlignmentProperty;
    private readonly BasePropertyElement _horizontalAlignmentProperty;
    private readonly BasePropertyElement _textFalseForegroundColorProperty;

    public ButtonViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager,
        ButtonEditorPresenter presenter) : base(model, themeManager)
    {
        _fontSize = GetProperty("FontSize");
        _widthProperty = GetProperty("Width");
        _heightProperty = GetProperty("Height");
        _cornerRadius = GetProperty("CornerRadius");
        _textFalseProperty = GetProperty("TextFalse");
        _buttonTypeProperty = GetProperty("ButtonType");
        _colorFalseProperty = GetProperty("ColorFalse");
        _lineColorFalseProperty = GetProperty("LineColorFalse");
        _shapeThicknessProperty = GetProperty("ShapeThickness");
        _verticalAlignmentProperty = GetProperty("VerticalAlignment");
        _horizontalAlignmentProperty = GetProperty("HorizontalAlignment");
        _textFalseForegroundColorProperty = GetProperty("TextFalseForegroundColor");

        _presenter = presenter;
        _cornerRadius.ValueChanged += UpdateCornerRadius;
        _widthProperty.ValueChanged += _presenter.OnWidthValueChanged;
        _heightProperty.ValueChanged += _presenter.OnHeightValueChanged;
        _buttonTypeProperty.ValueChanged += _presenter.OnButtonTypeChanged;
        _shapeThicknessProperty.ValueChanged += OnShapeThicknessChanged;
        DoubleClickCommand = new RelayCommand(OnDoubleSelectActionClick);

        // For an auto-sized circle, the presenter's button-type handler runs once at construction,
        // as if the type had just changed, so the shape is applied immediately.
        if (_presenter.IsAutoSizedCircle)
        {
            _presenter.OnButtonTypeChanged(null, new PropertyValueEventArgs(_buttonTypeProperty, true, false));
        }

        // The property value must be a boxed long, because a (long) unboxing cast fails for any
        // other type.
        CornerRadius = (long) _cornerRadius.Value;
        // When the focus border thickness changes, only Padding is re-read from the presenter.
        Messenger.Register<object, FocusBorderThicknessChangedMessage>(this,
            (recipient, message) => OnPropertyChanged(nameof(Padding)));
    }

    public string Text
    {
        // The button shows the TextFalse property. A null ToString result becomes an empty string.
        get => _textFalseProperty.Value.ToString() ?? string.Empty;
    }

    public long CornerRadius { get; set; }

    public System.Windows.VerticalAlignment VerticalAlignment =>
        AlignmentConverter.ToVerticalAlignment((Enums.VerticalAlignment) _verticalAlignmentProperty.Value);

    public System.Windows.HorizontalAlignment HorizontalAlignment =>
        AlignmentConverter.ToHorizontalAlignment((Enums.HorizontalAlignment) _horizontalAlignmentProperty.Value);

    public int FontSize => Convert.ToInt32(_fontSize.Value);
    public System.Windows.Media.Color BorderBrush => ColorsConverter.ToMediaColor((long) _lineColorFalseProperty.Value);
    public System.Windows.Media.Color BackgroundBorder => ColorsConverter.ToMediaColor((long) _colorFalseProperty.Value);
    public System.Windows.Media.Color Foreground => ColorsConverter.ToMediaColor((long) _textFalseForegroundColorProperty.Value);

    public int ShapeThickness => Convert.ToInt32(_shapeThicknessProperty.Value);

    public override System.Windows.Thickness Padding => _presenter.CalculatePadding(ShapeThickness);

    public override double MinHeight =>
        _presenter.CalculateMinHeight(FontSize, ShapeThickness, Padding);

    /// <summary>
    /// A freely resized button has a fixed minimum width of 20. An auto-sized circle uses MinHeight
    /// for both sides, so it cannot become narrower than it is tall.
    /// </summary>
    public override double MinWidth => !ShouldResizeProportionally ? 20 : MinHeight;

    public override void UpdateModelSizes()
    {
        base.UpdateModelSizes();
        // The locally adjusted radius is written back to the model property.
        _cornerRadius.Value = CornerRadius;
    }

    private void OnDoubleSelectActionClick()
    {
        _presenter.SelectAction();
    }

    private void UpdateCornerRadius(object? sender, EventArgs e)
    {
        CornerRadius = (long) _cornerRadius.Value;
        OnPropertyChanged(nameof(CornerRadius));
    }

    private void OnShapeThicknessChanged(object? sender, EventArgs e)
    {
        OnPropertyChanged(nameof(Padding));
    }

    protected override void OnDeactivated()
    {
        _cornerRadius.ValueChanged -= UpdateCornerRadius;
        _widthProperty.ValueChanged -= _presenter.OnWidthValueChanged;
        _heightProperty.ValueChanged -= _presenter.OnHeightValueChanged;
        _buttonTypeProperty.ValueChanged -= _presenter.OnButtonTypeChanged;
        _shapeThicknessProperty.ValueChanged -= OnShapeThicknessChanged;
        base.OnDeactivated();
    }

    public bool ShouldResizeProportionally => _presenter.IsAutoSizedCircle;
    public double ModelMinWidth => MinWidth;
    public double ModelMinHeight => MinHeight;

    public void UpdateOnResizing()
    {
        // Example: a circle 60 high gets radius 30. A rectangle of 100x40 caps the radius at 20: a
        // radius of 10 is kept, and 25 is reduced to 20, so resizing only ever shrinks it.
        if (ShouldResizeProportionally)
        {
            CornerRadius = (long) (Height / 2);
        }
        else
        {
            var adjustedRadius = Math.Min((long) Width, (long) Height) / 2;
            if (CornerRadius < adjustedRadius)
            {
                return;
            }

            CornerRadius = adjustedRadius;
        }

        OnPropertyChanged(nameof(CornerRadius));
    }
}
