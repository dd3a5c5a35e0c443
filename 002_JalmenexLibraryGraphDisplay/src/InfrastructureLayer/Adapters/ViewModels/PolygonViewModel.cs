/*
 * Exposes a polygon shape model to the view, reading its thickness, colors, fill flag, type,
 * rotation and name from the model's property elements. Point generation and variable selection
 * are delegated to PolygonEditorPresenter. The constructor attaches handlers to the fill and color
 * properties and to the presenter's events, then has the presenter generate Points for the current
 * type and bounds. On the presenter's PolygonTypeChanged event the points are regenerated and the
 * name is reset, and toggling fill raises or lowers the alpha channel of both stored colors
 * through ChangeAlphaChannelService. Cleanup detaches every handler attached in the constructor
 * and cleans up the presenter.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;
using Jalmenex.General;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels
{
    /// <summary>
    /// Полигон
    /// </summary>
    public sealed class PolygonViewModel : VisualControlViewModel, IRotatableControl
    {
        /// <summary>
        /// Used by ShapeThickness when the model has no thickness property.
        /// </summary>
        private const int DefaultLineThickness = 1;
        /// <summary>
        /// Used by RotateAngle when the model has no rotation property.
        /// </summary>
        private const int DefaultRotateAngle = 0;

        /// <summary>
        /// Thickness and line color are optional and may be null, in which case ShapeThickness
        /// falls back to the default thickness and LineColor to the theme's border color.
        /// </summary>
        private readonly BasePropertyElement _shapeThicknessProperty;
        private readonly BasePropertyElement _lineColorProperty;

        private readonly BasePropertyElement _polygonTypeProperty;
        private readonly BasePropertyElement _isFilledProperty;
        private readonly BasePropertyElement _colorFalseProperty;
        private readonly BasePropertyElement _colorTrueProperty;
        private readonly BasePropertyElement _nameProperty;
        private readonly BasePropertyElement _rotateAngleProperty;

        private readonly PolygonEditorPresenter _polygonEditorPresenter;
        private readonly ChangeAlphaChannelService _changeAlphaChannelService;

        /// <summary>
        /// Событие генерации точек для полигона
        /// </summary>
        public event EventHandler PolygonTypeChanged;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="model">Модель полигона</param>
        /// <param name="themeManager">Менеджер тем</param>
        /// <param name="polygonEditorPresenter">Презентер полигона в режиме редактирования</param>
        /// <param name="changeAlphaChannelService">Сервис для смены прозрачности цвета</param>
        public PolygonViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager, PolygonEditorPresenter polygonEditorPresenter, ChangeAlphaChannelService changeAlphaChannelService)
            : base(model, themeManager)
        {
            // Both services are mandatory; a null argument throws ArgumentNullException before any
            // model property is read.
            _polygonEditorPresenter = polygonEditorPresenter
                                      ?? throw new ArgumentNullException(nameof(polygonEditorPresenter));
            _changeAlphaChannelService = changeAlphaChannelService
                                        ?? throw new ArgumentNullException(nameof(changeAlphaChannelService));

            _shapeThicknessProperty = model.GetProperty(nameof(ShapeThickness));
            _lineColorProperty = model.GetProperty(nameof(LineColor));
            // Unlike the thickness, line color and rotation lookups, this one has no fallback: its
            // value is cast to PolygonType in the constructor and in the PolygonType property.
            _polygonTypeProperty = model.GetProperty(nameof(PolygonType));
            // The fill flag, both colors and the name are required; a model lacking any of them
            // makes the constructor throw InvalidOperationException.
            _isFilledProperty = model.GetProperty("IsFilled") ?? throw new InvalidOperationException();
            // These three handlers keep the colors' alpha channels in line with the fill flag;
            // OnDeactivated detaches them.
            _isFilledProperty.ValueChanged += OnIsFilledChanged;
            _colorFalseProperty = model.GetProperty("ColorFalse") ?? throw new InvalidOperationException();
            _colorFalseProperty.ValueChanged += OnColorFalseValueChanged;
            _colorTrueProperty = model.GetProperty("Color") ?? throw new InvalidOperationException();
            _colorTrueProperty.ValueChanged += OnColorTrueValueChanged;
            _nameProperty = model.GetProperty("Name") ?? throw new InvalidOperationException();
            _rotateAngleProperty = model.GetProperty(nameof(RotateAngle));

            // Created empty and handed to the presenter, which generates the polygon's points into
            // it; the property has no setter, so the view keeps binding to this one instance.
            Points = new PointCollection();
            // Double-click opens variable selection through the presenter.
            DoubleClickCommand = new RelayCommand(OnDoubleSelectVariableClick);

            // The presenter reports the bounding-area deltas and type changes through these
            // events; both are detached in OnDeactivated.
            _polygonEditorPresenter.PositionAreaCalculated += OnPositionAreaCalculated;
            _polygonEditorPresenter.PolygonTypeChanged += OnPolygonTypeChanged;

            // После создания полигона в режиме редактирования грани ограничивающего прямоугольника совпадают с гранями полигона
            _polygonEditorPresenter.GeneratePolygonPointsByPolygonType(Points, (PolygonType)_polygonTypeProperty.Value,
                CoordinateX, CoordinateY, Width, Height);

            // Runs after point generation, so a model still holding the default name gets the
            // display name of its polygon type.
            ChangeNameIfDefault();
        }

        private void ChangeNameIfDefault()
        {
            // Leaves a user-given name untouched; only a name still equal to its default is
            // replaced.
            if (_nameProperty.Value != _nameProperty.DefaultValue)
            {
                return;
            }

            var polygonType = (PolygonType)_polygonTypeProperty.Value;
            _nameProperty.SetValue(polygonType.ToDisplayName(), updateConnectedConstantValues: true, isAffectingDefaultCondition: true);
        }

        /// <summary>
        /// Изменить размеры фигуры
        /// </summary>
        public void ResizeFigure(double x, double y, double width, double height)
        {
            CoordinateX = x;
            CoordinateY = y;
            Width = width;
            Height = height;
            // RotateCenterX and RotateCenterY are computed from Width and Height, so their change
            // is announced explicitly after the resize; for example, width 80 and height 40 give a
            // rotation center of (40, 20) relative to the shape.
            OnPropertyChanged(nameof(RotateCenterX));
            OnPropertyChanged(nameof(RotateCenterY));
        }

        /// <summary>
        /// Событие двойного клика. Вызывает окно выбора переменной
        /// </summary>
        private void OnDoubleSelectVariableClick() => _polygonEditorPresenter.SelectVariable();

        /// <summary>
        /// Stores the margins the presenter computed around the polygon; PositionAreaDimension
        /// reads them on each access, so X=10, Y=20, width 100, height 50 and all four deltas 5
        /// give a positioning rect from (5, 15) to (115, 75).
        /// </summary>
        private void OnPositionAreaCalculated(object sender, PositionAreaCalculatedEventArgs e)
        {
            TopEdgeDelta = e.TopEdgeDelta;
            RightEdgeDelta = e.RightEdgeDelta;
            BottomEdgeDelta = e.BottomEdgeDelta;
            LeftEdgeDelta = e.LeftEdgeDelta;
        }

        private void OnPolygonTypeChanged(object? sender, PolygonTypeChangedEventArgs e)
        {
            // The new type comes from the event arguments, not from the model property.
            var polygonType = e.PolygonType;
            // Regenerates the points into the same collection from the current position and size.
            _polygonEditorPresenter.GeneratePolygonPointsByPolygonType(Points, polygonType, CoordinateX, CoordinateY,
                Width, Height);
            // Unlike ChangeNameIfDefault, this overwrites the name unconditionally with the new
            // type's display name.
            _nameProperty.SetValue(polygonType.ToDisplayName(), updateConnectedConstantValues: true, isAffectingDefaultCondition: true);

            // Raised last, after the points and the name are updated, so subscribers see the
            // finished state.
            PolygonTypeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Коллекция точек полигона
        /// </summary>
        public PointCollection Points { get; }

        /// <summary>
        /// Толщина фигуры
        /// </summary>
        public int ShapeThickness
            => _shapeThicknessProperty == null ? DefaultLineThickness : Convert.ToInt32(_shapeThicknessProperty.Value);

        /// <summary>
        /// Цвет линии
        /// </summary>
        public Color LineColor
            => _lineColorProperty == null ? _themeManager.CurrentTheme.ControlBorderColor :
                ((long)_lineColorProperty.Value).ToMediaColor();

        /// <summary>
        /// Цвет заливки фигуры
        /// </summary>
        public Color Fill
        {
            get
            {
                // Without fill, the theme's fill color is returned with its alpha channel lowered
                // to the minimum by the service; with fill, the ColorFalse value is returned, and
                // the Color property plays no part here.
                if (!(bool)_isFilledProperty.Value)
                {
                    return _changeAlphaChannelService.ChangeAlphaChannelToMin(_themeManager.CurrentTheme.ControlFillColor.ToLong()).ToMediaColor();
                }

                return ((long)_colorFalseProperty.Value).ToMediaColor();
            }
        }

        /// <summary>
        /// Угол поворота
        /// </summary>
        public long RotateAngle
        => _rotateAngleProperty is null ? DefaultRotateAngle : (long)_rotateAngleProperty.Value;

        /// <summary>
        /// Тип полигона
        /// </summary>
        public PolygonType PolygonType => (PolygonType)_polygonTypeProperty.Value;

        /// <summary>
        /// Координата Х центра вращения
        /// </summary>
        public double RotateCenterX => Width / 2;

        /// <summary>
        /// Координата Y центра вращения
        /// </summary>
        public double RotateCenterY => Height / 2;

        /// <summary>
        /// Размеры области для позиционирования
        /// </summary>
        public Rect PositionAreaDimension =>
            new (new Point(CoordinateX - LeftEdgeDelta, CoordinateY - TopEdgeDelta),
                new Point(CoordinateX + Width + RightEdgeDelta, CoordinateY + Height + BottomEdgeDelta));

        #region IEC variables changing

        private void OnIsFilledChanged(object sender, PropertyValueEventArgs e)
        {
            // Read once and captured by the local function, so both colors are switched in the
            // same direction.
            bool isFilled = (bool)_isFilledProperty.Value;
            // Both ColorFalse and Color get their alpha raised to the maximum when fill is turned
            // on and lowered to the minimum when it is turned off.
            ChangeColorAlphaChannel(_colorFalseProperty);
            ChangeColorAlphaChannel(_colorTrueProperty);

            void ChangeColorAlphaChannel(BasePropertyElement colorProperty)
            {
                // Color values are stored as long; unboxing throws InvalidCastException if the
                // property holds another type.
                var colorValue = (long)colorProperty.Value;
                colorProperty.Value =
                    isFilled ? _changeAlphaChannelService.ChangeAlphaChannelToMax(colorValue) : _changeAlphaChannelService.ChangeAlphaChannelToMin(colorValue);
            }
        }

        /// <summary>
        /// Whenever either color is edited, the same fill check is applied to that color alone.
        /// </summary>
        private void OnColorFalseValueChanged(object sender, PropertyValueEventArgs e)
            => SetAlphaChannelToZeroIfNoFill(_colorFalseProperty);

        private void OnColorTrueValueChanged(object sender, PropertyValueEventArgs e)
            => SetAlphaChannelToZeroIfNoFill(_colorTrueProperty);

        private void SetAlphaChannelToZeroIfNoFill(BasePropertyElement colorProperty)
        {
            var colorValue = (long)colorProperty.Value;
            // Acts only while fill is off and the service reports a non-empty alpha; with fill on,
            // whatever alpha was chosen is kept.
            if (!(bool)_isFilledProperty.Value && _changeAlphaChannelService.IsAlphaChannelNotEmpty(colorValue))
                colorProperty.Value = _changeAlphaChannelService.ChangeAlphaChannelToMin(colorValue);
        }

        /// <summary>
        /// Верхняя грань с дельты относительное грани полигона
        /// </summary>
        public double TopEdgeDelta { get; set; }
        /// <summary>
        /// Правая грань с дельты относительное грани полигона
        /// </summary>
        public double RightEdgeDelta { get; set; }
        /// <summary>
        /// Нижняя грань с дельты относительное грани полигона
        /// </summary>
        public double BottomEdgeDelta { get; set; }
        /// <summary>
        /// Левая грань с дельты относительное грани полигона
        /// </summary>
        public double LeftEdgeDelta { get; set; }

        #endregion 

        /// <summary>
        /// Cleanup and deactivation share one path.
        /// </summary>
        public override void Cleanup() => OnDeactivated();

        protected override void OnDeactivated()
        {
            // Detaches exactly the handlers attached in the constructor, then lets the presenter
            // clean up and passes on to the base class.
            _isFilledProperty.ValueChanged -= OnIsFilledChanged;
            _colorFalseProperty.ValueChanged -= OnColorFalseValueChanged;
            _colorTrueProperty.ValueChanged -= OnColorTrueValueChanged;

            _polygonEditorPresenter.PositionAreaCalculated -= OnPositionAreaCalculated;
            _polygonEditorPresenter.PolygonTypeChanged -= OnPolygonTypeChanged;

            _polygonEditorPresenter.CleanUp();

            base.OnDeactivated();
        }
    }
}
