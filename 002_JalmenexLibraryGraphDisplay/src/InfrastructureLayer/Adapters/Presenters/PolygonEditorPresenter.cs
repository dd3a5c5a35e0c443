using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;

/// <summary>
/// Реакция на события для редактора многоугольника.
/// </summary>
public sealed class PolygonEditorPresenter
{
    /// <summary>
    /// Точность.
    /// </summary>
    private const double Precision = 0.00001;

    private readonly VisualControlModel _visualControlModel;
    private readonly IVariableSelector _variableSelector;
    private readonly GeneratePolygonFigureService _generatePolygonFigureService;
    private readonly RotatePolygonPointsService _rotatePolygonPointsService;

    /// <summary>
    /// Крайняя правая нижняя точка области редактора.
    /// </summary>
    private readonly Point _editorBottomRightCornerPoint;

    /// <summary>
    /// Свойство координат точек многоугольника.
    /// </summary>
    private readonly PropertyPointsCoordinates? _pointsCoordinatesProperty;

    /// <summary>
    /// Свойство координаты X.
    /// </summary>
    private readonly BasePropertyElement _coordinateXProperty;

    /// <summary>
    /// Свойство координаты Y.
    /// </summary>
    private readonly BasePropertyElement _coordinateYProperty;

    /// <summary>
    /// Свойство ширины.
    /// </summary>
    private readonly BasePropertyElement _widthProperty;

    /// <summary>
    /// Свойство высоты.
    /// </summary>
    private readonly BasePropertyElement _heightProperty;

    /// <summary>
    /// Свойство типа многоугольника.
    /// </summary>
    private readonly BasePropertyElement _polygonTypeProperty;

    /// <summary>
    /// Свойство угла поворота.
    /// </summary>
    private readonly BasePropertyElement _rotationAngleProperty;

    /// <summary>
    /// Множество точек многоугольника по умолчанию относительно его левого верхнего угла.
    /// Т.е. то место, куда перемещать позицию области при повороте.
    /// </summary>
    private readonly List<Point> _defaultPolygonPoints;

    /// <summary>
    /// Текущий угол поворота.
    /// </summary>
    private long _currentRotationAngle;

    /// <summary>
    /// Текущая координата X.
    /// </summary>
    private double _currentX;

    /// <summary>
    /// Текущая координата Y.
    /// </summary>
    private double _currentY;

    /// <summary>
    /// Текущая ширина.
    /// </summary>
    private double _currentWidth;

    /// <summary>
    /// Текущая высота.
    /// </summary>
    private double _currentHeight;

    /// <summary>
    /// Текущий тип многоугольника.
    /// </summary>
    private PolygonType _currentPolygonType;

    /// <summary>
    /// Событие перерасчета координат области позиции.
    /// </summary>
    public event EventHandler<PositionAreaCalculatedEventArgs>? PositionAreaCalculated;
    
    /// <summary>
    /// Событие изменения типа многоугольника.
    /// </summary>
    public event EventHandler<PolygonTypeChangedEventArgs>? PolygonTypeChanged;
    
    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="PolygonEditorPresenter"/>.
    /// </summary>
    /// <param name="visualControlModel">Модель визуального контрола.</param>
    /// <param name="variableSelector">Селектор переменных.</param>
    /// <param name="generatePolygonFigureService">Сервис генерации многоугольника по типуPolygon.</param>
    /// <param name="rotatePolygonPointsService">Сервис смещения точек многоугольника.</param>
    /// <param name="editorBottomRightCornerPoint">Предел добавления новой точки относительно холста.</param>
    /// <exception cref="ArgumentNullException">Выбрасывается, когда некоторые из параметров равны null.</exception>
    public PolygonEditorPresenter(
        VisualControlModel visualControlModel,
        IVariableSelector variableSelector,
        GeneratePolygonFigureService generatePolygonFigureService,
        RotatePolygonPointsService rotatePolygonPointsService,
        Point editorBottomRightCornerPoint)
    {
        _visualControlModel = visualControlModel ?? throw new ArgumentNullException(nameof(visualControlModel));
        _variableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
        _generatePolygonFigureService = generatePolygonFigureService ?? throw new ArgumentNullException(nameof(generatePolygonFigureService));
        _rotatePolygonPointsService = rotatePolygonPointsService ?? throw new ArgumentNullException(nameof(rotatePolygonPointsService));
        _editorBottomRightCornerPoint = editorBottomRightCornerPoint;
        
        // Declared nullable but dereferenced with ! in CollapseHiddenProperties and
        // UpdatePointsCoordinatesProperty, so the model must provide a PointsCoordinates property.
        _pointsCoordinatesProperty = visualControlModel.GetProperty<PropertyPointsCoordinates>("PointsCoordinates");
        
        _polygonTypeProperty = visualControlModel.GetProperty("PolygonType");
        // The value must unbox to PolygonType, or the cast throws InvalidCastException.
        _currentPolygonType = (PolygonType) _polygonTypeProperty.Value;
        
        _coordinateXProperty = visualControlModel.GetProperty("CoordinateX");
        // The _current fields hold the last accepted state. They drive change detection and are
        // what RestorePolygonState writes back.
        _currentX = _visualControlModel.CoordinateX;
        _coordinateYProperty = visualControlModel.GetProperty("CoordinateY");
        _currentY = _visualControlModel.CoordinateY;
        _widthProperty = visualControlModel.GetProperty("Width");
        _currentWidth = _visualControlModel.Width;
        _heightProperty = visualControlModel.GetProperty("Height");
        _currentHeight = _visualControlModel.Height;
        
        _rotationAngleProperty = visualControlModel.GetProperty("RotateAngle");
        // Unboxing cast: the property value must be a boxed long, and a boxed int throws
        // InvalidCastException.
        _currentRotationAngle = (long) _rotationAngleProperty.Value;
        
        // Empty until points are generated. A rotation before that validates an empty set, and the
        // Min calls in NotifyOnPositionAreaUpdated throw on an empty list.
        _defaultPolygonPoints = new List<Point>();
        
        CollapseHiddenProperties();
    }

    /// <summary>
    /// Выбор переменной.
    /// </summary>
    public void SelectVariable()
    {
        // Nothing happens when the control has no variable property of type BasePropertyElement.
        if (ControlExtensions.Variable(_visualControlModel) is not BasePropertyElement variable)
        {
            return;
        }
        
        var selectedVariable = VariablePropertyEditor.SelectVariable(
            (variable.Value as IVariable)!,
            variable,
            _visualControlModel,
            _variableSelector);
        
        variable.Value = selectedVariable;
    }
    
    /// <summary>
    /// Сгенерировать точки многоугольника в зависимости от его типа.
    /// </summary>
    /// <param name="points">Точки.</param>
    /// <param name="polygonType">Тип многоугольника.</param>
    /// <param name="coordinateX">Координата X.</param>
    /// <param name="coordinateY">Координата Y.</param>
    /// <param name="areaWidth">Ширина области.</param>
    /// <param name="areaHeight">Высота области.</param>
    public void GeneratePolygonPointsByPolygonType(
        PointCollection points,
        PolygonType polygonType,
        double coordinateX,
        double coordinateY,
        double areaWidth,
        double areaHeight)
    {
        // Ошибка присутствует т.к. значение точки ровно .5 и .49
        // 331.49999999999994 => 331
        // 331.5 => 332
        var defaultRoundedPoints = _generatePolygonFigureService
            .GenerateFigureByPolygonType(polygonType, areaWidth, areaHeight)
            .Select(point => new System.Windows.Point(Math.Round(point.X), Math.Round(point.Y)))
            .ToList();
        
        // The caller's collection gets the rounded points relative to the top-left corner. Shifted
        // copies go to the default points and the property.
        points.Clear();
        foreach (var point in defaultRoundedPoints)
        {
            points.Add(point);
        }
        
        // Must run before UpdateCurrentPolygonPoints. With a positive angle that method rotates
        // _defaultPolygonPoints, not its points argument.
        UpdateDefaultPolygonPoints(defaultRoundedPoints, coordinateX, coordinateY);
        UpdateCurrentPolygonPoints(defaultRoundedPoints, coordinateX, coordinateY);

        // Set last, so a restore triggered inside the updates above still writes back the previous
        // type.
        _currentPolygonType = polygonType;
    }
    
    /// <summary>
    /// Вызывается, когда значение свойства PolygonType изменилось.
    /// </summary>
    /// <param name="sender">Свойство которое изменилось.</param>
    /// <param name="e">Данные о событии изменения значения свойства.</param>
    public void PolygonTypeOnValueChanged(object sender, PropertyValueEventArgs e)
    {
        var currentPolygonType = (PolygonType) _polygonTypeProperty.Value;
        // Also returns when RestorePolygonState writes the accepted type back.
        if (_currentPolygonType == currentPolygonType)
        {
            return;
        }
        
        // Math.Round defaults to rounding halves to even, so 330.5 gives 330 and 331.5 gives 332.
        // Here the shift is added before rounding, unlike GeneratePolygonPointsByPolygonType,
        // which rounds the relative points.
        var newRoundedPoints = _generatePolygonFigureService
            .GenerateFigureByPolygonType(currentPolygonType, _visualControlModel.Width, _visualControlModel.Height)
            .Select(point => new Point(
                Math.Round(point.X + _visualControlModel.CoordinateX),
                Math.Round(point.Y + _visualControlModel.CoordinateY)))
            .ToList();
        
        // Checks the new figure around the current center at the accepted angle, rounding before
        // and after rotation. This handler does not update the points itself. It only validates
        // and raises PolygonTypeChanged.
        var calculatedPositionAreaPoints = _rotatePolygonPointsService
            .RotateByAngle(
                newRoundedPoints
                    .Select(point => new Point(point.X, point.Y)),
                new Point(
                    _visualControlModel.CoordinateX + _visualControlModel.Width / 2,
                    _visualControlModel.CoordinateY + _visualControlModel.Height / 2),
                Convert.ToDouble(_currentRotationAngle) * Math.PI / 180)
            .Select(point => new Point(Math.Round(point.X), Math.Round(point.Y)));

        if (!IsPositionAreaInValidRegion(calculatedPositionAreaPoints))
        {
            return;
        }

        // Set only after validation, so a rejected type leaves the accepted one in place for the
        // restore.
        _currentPolygonType = currentPolygonType;
        
        PolygonTypeChanged?.Invoke(this, new PolygonTypeChangedEventArgs(currentPolygonType));
    }
    
    /// <summary>
    /// Реакция на изменение координат или размера области позиции.
    /// </summary>
    /// <param name="sender">Отправитель сообщения.</param>
    /// <param name="e">Данные о событии изменения координат или размера области позиции.</param>
    public void PolygonPositionOnValueChanged(object sender, PropertyValueEventArgs e)
    {
        if (!IsNeedToRecalculatePolygonPoints())
        {
            return;
        }

        var polygonType = (PolygonType) _polygonTypeProperty.Value;
        
        // Ошибка присутствует т.к. значение точки ровно .5 и .49
        // 331.49999999999994 => 331
        // 331.5 => 332
        var polygonRoundedPoints = _generatePolygonFigureService
            .GenerateFigureByPolygonType(polygonType, _visualControlModel.Width, _visualControlModel.Height)
            .Select(point => new System.Windows.Point(Math.Round(point.X), Math.Round(point.Y))).ToList();

        var previousDefaultPolygonPoints = _defaultPolygonPoints.ToList();

        UpdateDefaultPolygonPoints(
            polygonRoundedPoints,
            _visualControlModel.CoordinateX,
            _visualControlModel.CoordinateY);

        UpdateCurrentPolygonPoints(
            polygonRoundedPoints,
            _visualControlModel.CoordinateX,
            _visualControlModel.CoordinateY);

        // The model was restored to the accepted state, so the default points return to it too.
        if (!IsNeedToRecalculatePolygonPoints())
        {
            _defaultPolygonPoints.Clear();
            _defaultPolygonPoints.AddRange(previousDefaultPolygonPoints);
        }

        // The new values become the accepted ones only after recalculation, so a restore triggered
        // inside it returns to the previous position and size.
        UpdateCurrentState();

        return; 
        
        bool IsNeedToRecalculatePolygonPoints()
        {
            // Differences up to Precision (0.00001) count as no change, so floating noise does not
            // regenerate the points.
            return Math.Abs(_currentX - _visualControlModel.CoordinateX) > Precision ||
                   Math.Abs(_currentY - _visualControlModel.CoordinateY) > Precision ||
                   Math.Abs(_currentWidth - _visualControlModel.Width) > Precision ||
                   Math.Abs(_currentHeight - _visualControlModel.Height) > Precision;
        }

        void UpdateCurrentState()
        {
            _currentX = _visualControlModel.CoordinateX;
            _currentY = _visualControlModel.CoordinateY;
            _currentWidth = _visualControlModel.Width;
            _currentHeight = _visualControlModel.Height;
        }
    }

    /// <summary>
    /// Реакция на изменение угла поворота.
    /// </summary>
    /// <param name="sender">Отправитель сообщения.</param>
    /// <param name="e">Данные о событии изменения угла поворота.</param>
    public void RotationAngleOnValueChanged(object sender, PropertyValueEventArgs e)
    {
        var currentRotationAngleInDegrees = (long) _rotationAngleProperty.Value;
        if (_currentRotationAngle == currentRotationAngleInDegrees)
        {
            return;
        }

        // ToList fixes the rotated points, so validation, notification and the property update
        // enumerate them without rotating again. Only the rounding repeats, and it gives the same
        // result.
        var calculatedPositionAreaPoints = CalculatePositionAreaPoints(currentRotationAngleInDegrees)
            .ToList()
            .Select(point => new Point(Math.Round(point.X), Math.Round(point.Y)));

        if (!IsPositionAreaInValidRegion(calculatedPositionAreaPoints))
        {
            return;
        }

        NotifyOnPositionAreaUpdated(calculatedPositionAreaPoints);
        UpdatePointsCoordinatesProperty(calculatedPositionAreaPoints);

        // Recorded only after the checks pass, so a restore during validation still writes back
        // the previous angle.
        _currentRotationAngle = currentRotationAngleInDegrees;
    }

    /// <summary>
    /// Вычислить эффективные точки области позиции.
    /// </summary>
    /// <param name="rotationAngleInDegrees">Угол поворота.</param>
    /// <returns>Эффективные точки области позиции.</returns>
    private IEnumerable<Point> CalculatePositionAreaPoints(double rotationAngleInDegrees)
    {
        // Rotates around the area center and converts degrees to radians. Example: X 100 and Width
        // 50 give center X 125, and 90 degrees becomes π/2, about 1.5708.
        return _rotatePolygonPointsService
            .RotateByAngle(
                _defaultPolygonPoints,
                new Point(
                    _visualControlModel.CoordinateX + _visualControlModel.Width / 2,
                    _visualControlModel.CoordinateY + _visualControlModel.Height / 2),
                Convert.ToDouble(rotationAngleInDegrees) * Math.PI / 180);
    }

    /// <summary>
    /// Проверка допустима ли область.
    /// </summary>
    /// <param name="positionAreaPoints">Точки многоугольника.</param>
    /// <returns>Точки в допустимы или нет.</returns>
    private bool IsPositionAreaInValidRegion(IEnumerable<Point> positionAreaPoints)
    {
        // Позиция не может выходить за рамки отводным для нее области
        if (positionAreaPoints.Any(point =>
                point.X < 0 || 
                point.X > _editorBottomRightCornerPoint.X ||
                point.Y < 0 ||
                point.Y > _editorBottomRightCornerPoint.Y))
        {
            // Rejection has a side effect: every tracked property is written back to its last
            // accepted value with change events raised, so callers only need to return without
            // applying anything.
            RestorePolygonState();
            return false;
        }

        // Points exactly on 0 or on the corner coordinates pass, and an empty sequence also
        // passes.
        return true;
    }

    /// <summary>
    /// Вызов события перерасчета области позиции.
    /// </summary>
    /// <param name="positionAreaPoints">Точки многоугольника.</param>
    private void NotifyOnPositionAreaUpdated(IEnumerable<Point> positionAreaPoints)
    {
        var points = positionAreaPoints.ToList();
        var positionMinimalAreaCornerPointX = points.Min(point => point.X);
        var positionMinimalAreaCornerPointY = points.Min(point => point.Y);
        var positionMaximalAreaCornerPointX = points.Max(point => point.X);
        var positionMaximalAreaCornerPointY = points.Max(point => point.Y);
        
        // Each resizer is how far the rotated points stick out past that side of the control
        // rectangle, or 0. Example: CoordinateX 100, Width 50 and largest X 160 give a right
        // resizer of 10.
        var topResizer = positionMinimalAreaCornerPointY < _visualControlModel.CoordinateY
            ? Math.Abs(_visualControlModel.CoordinateY - positionMinimalAreaCornerPointY)
            : 0;

        var rightResizer = positionMaximalAreaCornerPointX > _visualControlModel.CoordinateX + _visualControlModel.Width
            ? Math.Abs(positionMaximalAreaCornerPointX - (_visualControlModel.CoordinateX + _visualControlModel.Width))
            : 0;
        
        var bottomResizer = positionMaximalAreaCornerPointY > _visualControlModel.CoordinateY + _visualControlModel.Height
            ? Math.Abs(positionMaximalAreaCornerPointY - (_visualControlModel.CoordinateY + _visualControlModel.Height))
            : 0;

        var leftResizer = positionMinimalAreaCornerPointX < _visualControlModel.CoordinateX
            ? Math.Abs(_visualControlModel.CoordinateX - positionMinimalAreaCornerPointX)
            : 0;
        
        // A PositionAreaCalculated handler must be attached before any rotated update reaches this
        // point. Arguments go top, right, bottom, left.
        PositionAreaCalculated!.Invoke(this, new PositionAreaCalculatedEventArgs(
            topResizer,
            rightResizer,
            bottomResizer,
            leftResizer));
    }

    /// <summary>
    /// Обновить текущие точки многоугольника.
    /// </summary>
    /// <param name="points">Точки.</param>
    /// <param name="coordinateX">Координата X.</param>
    /// <param name="coordinateY">Координата Y.</param>
    private void UpdateCurrentPolygonPoints(IEnumerable<System.Windows.Point> points, double coordinateX, double coordinateY)
    {
        // Only a positive angle goes through rotation, the bounds check and
        // PositionAreaCalculated. Otherwise the given points are just shifted by the coordinates.
        if (_currentRotationAngle > 0)
        {
            // Ошибка присутствует т.к. значение точки ровно .5 и .49
            // 331.49999999999994 => 331
            // 331.5 => 332
            var roundedPoints = CalculatePositionAreaPoints(_currentRotationAngle)
                .ToList()
                .Select(point => new Point(Math.Round(point.X), Math.Round(point.Y)));

            if (!IsPositionAreaInValidRegion(roundedPoints))
            {
                return;
            }

            NotifyOnPositionAreaUpdated(roundedPoints);
            UpdatePointsCoordinatesProperty(roundedPoints);
        }
        else
        {
            UpdatePointsCoordinatesProperty(points.Select(point => new Point(
                coordinateX + point.X,
                coordinateY + point.Y)));
        }
    }
    
    /// <summary>
    /// Обновить свойство многоугольника с точками на схеме.
    /// </summary>
    /// <param name="polygonPoints">Точки многоугольника.</param>
    private void UpdatePointsCoordinatesProperty(IEnumerable<Point> polygonPoints)
    {
        // The existing collection is cleared and refilled rather than replaced, so anything
        // holding it keeps the same instance.
        _pointsCoordinatesProperty!.Points.Clear();
        foreach (var point in polygonPoints)
        {
            _pointsCoordinatesProperty.Points.Add(point);    
        }
    }

    /// <summary>
    /// Обновить точки используемые по умолчанию для многоугольника.
    /// </summary>
    /// <param name="points">Точки.</param>
    /// <param name="coordinateX">Координата X.</param>
    /// <param name="coordinateY">Координата Y.</param>
    private void UpdateDefaultPolygonPoints(IEnumerable<System.Windows.Point> points, double coordinateX, double coordinateY)
    {
        _defaultPolygonPoints.Clear();
        foreach (var point in points)
        {
            // Stored shifted by the control position so that rotation around the absolute control
            // center applies to them. Example: X 100, Y 20 and relative (10, 0) give (110, 20).
            _defaultPolygonPoints.Add(new Point(coordinateX + point.X, coordinateY + point.Y));
        }
    }

    /// <summary>
    /// Callapse скрываемых свойств.
    /// </summary>
    private void CollapseHiddenProperties()
    {
        _visualControlModel.CollapseProperty(_pointsCoordinatesProperty!);
    }

    /// <summary>
    /// Восстановить область.
    /// </summary>
    private void RestorePolygonState()
    {
        // Restores the last accepted values. Each write fires change events, and handlers that
        // compare against the _current fields return early once a value matches them.
        _polygonTypeProperty.SetValue(_currentPolygonType, true, true);
        _rotationAngleProperty.SetValue(_currentRotationAngle, true, true); 
        _coordinateXProperty.SetValue(_currentX, true, true);
        _coordinateYProperty.SetValue(_currentY, true, true);
        _widthProperty.SetValue(_currentWidth, true, true);
        _heightProperty.SetValue(_currentHeight, true, true);
    }
}
