/*
 * Keeps a polygon control's outline in step with its editable properties: position, size, polygon
 * type and rotation angle. Figures come from the generate service as points relative to the
 * positioning area. They are rounded and shifted by the area's coordinates into an unrotated
 * default outline, then rotated about the area's centre into the points-coordinates property. Each
 * property handler compares the model with the last accepted values held in the current fields.
 * Any candidate outline that leaves the editor region makes the presenter write all six accepted
 * values back to their properties. When a rotated outline is accepted, subscribers learn how far
 * it sticks out past the area on each side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;

public sealed class PolygonEditorPresenter
{
    /// <summary>
    /// Tolerance for comparing stored doubles with the model; differences up to 0.00001 count as
    /// unchanged.
    /// </summary>
    private const double Precision = 1e-5;
    
    private readonly VisualControlModel _visualControlModel;

    private readonly IVariableSelector _variableSelector;

    private readonly GeneratePolygonFigureService _generatePolygonFigureService;

    private readonly RotatePolygonPointsService _rotatePolygonPointsService;

    /// <summary>
    /// Far corner of the editor region; outline points are valid when 0 &lt;= X &lt;= this X and 0
    /// &lt;= Y &lt;= this Y, edges included.
    /// </summary>
    private readonly DomainLayer.Point _editorBottomRightCornerPoint;

    private readonly PropertyPointsCoordinates _pointsCoordinatesProperty;

    private readonly BasePropertyElement _coordinateXProperty;

    private readonly BasePropertyElement _coordinateYProperty;

    private readonly BasePropertyElement _widthProperty;

    private readonly BasePropertyElement _heightProperty;

    private readonly BasePropertyElement _polygonTypeProperty;

    private readonly BasePropertyElement _rotationAngleProperty;

    /// <summary>
    /// Unrotated outline in absolute coordinates; every rotation starts from it, so repeated angle
    /// changes do not pile up rounding from earlier turns. It starts empty and is filled by the
    /// generate and position handlers.
    /// </summary>
    private readonly List<DomainLayer.Point> _defaultPolygonPoints;

    /// <summary>
    /// These fields hold the last accepted values, used both to detect real changes and as the
    /// values written back when a candidate outline is rejected.
    /// </summary>
    private long _currentRotationAngle;

    private double _currentX;

    private double _currentY;

    private double _currentWidth;

    private double _currentHeight;

    private PolygonType _currentPolygonType;
    
    public event EventHandler<PositionAreaCalculatedEventArgs> PositionAreaCalculated;

    public event EventHandler<PolygonTypeChangedEventArgs> PolygonTypeChanged;

    public PolygonEditorPresenter(VisualControlModel visualControlModel, IVariableSelector variableSelector,
        GeneratePolygonFigureService generatePolygonFigureService, RotatePolygonPointsService rotatePolygonPointsService,
        DomainLayer.Point editorBottomRightCornerPoint)
    {
        _visualControlModel = visualControlModel ?? throw new ArgumentNullException(nameof(visualControlModel));
        _variableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
        _generatePolygonFigureService = generatePolygonFigureService ?? throw new ArgumentNullException(nameof(generatePolygonFigureService));
        _rotatePolygonPointsService = rotatePolygonPointsService ?? throw new ArgumentNullException(nameof(rotatePolygonPointsService));
        _editorBottomRightCornerPoint = editorBottomRightCornerPoint;

        // Properties are looked up by name once; later handlers read and reset these same property
        // objects.
        _pointsCoordinatesProperty = visualControlModel.GetProperty<PropertyPointsCoordinates>("PointsCoordinates");
        _polygonTypeProperty = visualControlModel.GetProperty("PolygonType");
        _currentPolygonType = (PolygonType)_polygonTypeProperty.Value;

        _coordinateXProperty = visualControlModel.GetProperty("CoordinateX");
        _currentX = _visualControlModel.CoordinateX;
        _coordinateYProperty = visualControlModel.GetProperty("CoordinateY");
        _currentY = _visualControlModel.CoordinateY;
        _widthProperty = visualControlModel.GetProperty("Width");
        _currentWidth = _visualControlModel.Width;
        _heightProperty = visualControlModel.GetProperty("Height");
        _currentHeight = _visualControlModel.Height;
        _rotationAngleProperty = visualControlModel.GetProperty("RotateAngle");
        // Unboxing cast: the property value must hold a boxed long, or this throws
        // InvalidCastException.
        _currentRotationAngle = (long)_rotationAngleProperty.Value;

        _defaultPolygonPoints = new List<DomainLayer.Point>();

        CollapseHiddenProperties();
    }

    /// <summary>
    /// Выбор переменной.
    /// </summary>
    public void SelectVariable()
    {
        // Nothing happens when the model has no variable or it is not a property element.
        if (_visualControlModel.Variable() is not BasePropertyElement variable)
            return;
        
        // The editor gets the current value (null if it is not an IVariable), and its result
        // replaces the property value.
        IVariable editedValue = VariablePropertyEditor.SelectVariable(variable.Value as IVariable, variable, _visualControlModel, _variableSelector);
        variable.Value = editedValue;
    }

    /// <summary>
    /// Генерация точек полигона по его типу.
    /// </summary>
    /// <param name="points">Точки полигона.</param>
    /// <param name="polygonType">Тип полигона.</param>
    /// <param name="coordinateX">Координата X области позиционирования.</param>
    /// <param name="coordinateY">Координата Y области позиционирования.</param>
    /// <param name="areaWidth">Ширина области позиционирования.</param>
    /// <param name="areaHeight">Высота области позиционирования.</param>
    public void GeneratePolygonPointsByPolygonType(PointCollection points, PolygonType polygonType, double coordinateX, double coordinateY,
        double areaWidth, double areaHeight)
    {
        // The figure is relative to the area's top-left corner; each coordinate is rounded to a
        // whole number, with Math.Round sending halves to the even neighbour, e.g. 2.5 becomes 2.
        IEnumerable<Point> polygonFigure = _generatePolygonFigureService.GenerateFigureByPolygonType(polygonType, areaWidth, areaHeight);
        List<Point> roundedPoints = polygonFigure.Select(point => new Point(Math.Round(point.X), Math.Round(point.Y))).ToList();

        // The caller's collection is refilled in place with the relative points, not offset by the
        // area coordinates.
        points.Clear();

        foreach (Point point in roundedPoints)
            points.Add(point);
        
        // Default points must be set before the current points, since with a positive angle the
        // current outline is rotated from the defaults.
        UpdateDefaultPolygonPoints(roundedPoints, coordinateX, coordinateY);
        UpdateCurrentPolygonPoints(roundedPoints, coordinateX, coordinateY);

        // Recorded last, so a revert inside UpdateCurrentPolygonPoints still writes back the
        // previous type.
        _currentPolygonType = polygonType;
    }

    /// <summary>
    /// Дествия при изменении типа фигуры полигона.
    /// </summary>
    /// <param name="sender">Отправитель события.</param>
    /// <param name="e">Аргументы события.</param>
    public void PolygonTypeOnValueChanged(object sender, PropertyValueEventArgs e)
    {
        // The new type is read from the property itself; the event arguments are not used.
        PolygonType newPolygonType = (PolygonType)_polygonTypeProperty.Value;

        if (_currentPolygonType == newPolygonType)
            return;

        // The candidate outline for the new type uses the model's current size and position:
        // shifted, rounded, rotated by the accepted angle about the area centre, and rounded
        // again.
        IEnumerable<Point> polygonFigure = _generatePolygonFigureService.GenerateFigureByPolygonType(newPolygonType, _visualControlModel.Width, _visualControlModel.Height);
        List<DomainLayer.Point> newRoundedPoints = polygonFigure.Select(point => 
            new DomainLayer.Point(Math.Round(point.X + _visualControlModel.CoordinateX), Math.Round(point.Y + _visualControlModel.CoordinateY))).ToList();
        
        // Degrees become radians here; e.g. 90 gives about 1.5708, and a 100-wide area at X = 10
        // has its centre X at 60.
        IEnumerable<DomainLayer.Point> newPositionAreaPoints = _rotatePolygonPointsService
            .RotateByAngle(newRoundedPoints.Select(point => new DomainLayer.Point(point.X, point.Y)),
                new DomainLayer.Point(_visualControlModel.CoordinateX + _visualControlModel.Width / 2,
                    _visualControlModel.CoordinateY + _visualControlModel.Height / 2),
                Convert.ToDouble(_currentRotationAngle) * Math.PI / 180)
            .Select(point => new DomainLayer.Point(Math.Round(point.X), Math.Round(point.Y)));

        // On rejection the type property is set back to the accepted type and the handler stops.
        if (!IsPositionAreaInValidRegion(newPositionAreaPoints))
            return;
        
        _currentPolygonType = newPolygonType;
        
        // This handler itself does not rewrite the points property or the default outline.
        PolygonTypeChanged?.Invoke(this, new PolygonTypeChangedEventArgs(newPolygonType));
    }

    /// <summary>
    /// Действия при изменении координат области позиционирования визуального контрола.
    /// </summary>
    /// <param name="sender">Отправитель события.</param>
    /// <param name="e">Аргументы события.</param>
    public void PolygonPositionOnValueChanged(object sender, PropertyValueEventArgs e)
    {
        // Skips events where position and size still match the last accepted values within
        // Precision.
        if (!IsNeedToRecalculatePolygonPoints())
            return;
        
        PolygonType polygonType = (PolygonType)_polygonTypeProperty.Value;
        
        IEnumerable<Point> polygonFigure = _generatePolygonFigureService.GenerateFigureByPolygonType(polygonType,
            _visualControlModel.Width, _visualControlModel.Height);
        List<Point> roundedPoints = polygonFigure.Select(point => new Point(Math.Round(point.X), Math.Round(point.Y))).ToList();

        // Copy of the accepted outline, taken before it is overwritten, so it can be put back.
        List<DomainLayer.Point> acceptedDefaultPoints = _defaultPolygonPoints.ToList();

        UpdateDefaultPolygonPoints(roundedPoints, _visualControlModel.CoordinateX, _visualControlModel.CoordinateY);
        // With a positive angle this can reject the outline and revert X, Y, width and height to
        // the accepted values, which the check below detects.
        UpdateCurrentPolygonPoints(roundedPoints, _visualControlModel.CoordinateX, _visualControlModel.CoordinateY);

        // The geometry was reverted to the last accepted values, so the outline is too.
        if (!IsNeedToRecalculatePolygonPoints())
        {
            _defaultPolygonPoints.Clear();
            _defaultPolygonPoints.AddRange(acceptedDefaultPoints);
        }

        // The accepted values then follow the model, whether it holds the new or the reverted
        // geometry.
        UpdateCurrentState();

        bool IsNeedToRecalculatePolygonPoints()
        {
            // True when any of the four values moved by more than Precision.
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
    /// Действия при изменении угла поворота фигуры полигона.
    /// </summary>
    /// <param name="sender">Отправитель события.</param>
    /// <param name="e">Аргументы события.</param>
    public void RotationAngleOnValueChanged(object sender, PropertyValueEventArgs e)
    {
        // Same unboxing rule as in the constructor: the value must be a boxed long.
        long newAngle = (long)_rotationAngleProperty.Value;

        if (_currentRotationAngle == newAngle)
            return;
        
        // The rotated outline is materialised once, so the bounds check, the notification and the
        // property update all see the same rounded points.
        IEnumerable<DomainLayer.Point> newPositionAreaPoints = CalculatePositionAreaPoints(newAngle).ToList()
            .Select(point => new DomainLayer.Point(Math.Round(point.X), Math.Round(point.Y))).ToList();

        if (!IsPositionAreaInValidRegion(newPositionAreaPoints))
            return;
        
        // Order matters: listeners hear the overhang before the points property changes, and the
        // angle is stored last so the rejection path above still reverts to the old one.
        NotifyOnPositionAreaUpdated(newPositionAreaPoints);
        UpdatePointsCoordinatesProperty(newPositionAreaPoints);
        
        _currentRotationAngle = newAngle;
    }

    private IEnumerable<DomainLayer.Point> CalculatePositionAreaPoints(double rotationAngleInDegrees)
    {
        // Rotation is about the centre of the area's bounding box from the model, not the
        // polygon's centroid.
        return _rotatePolygonPointsService.RotateByAngle(_defaultPolygonPoints,
            new DomainLayer.Point(_visualControlModel.CoordinateX + _visualControlModel.Width / 2,
                _visualControlModel.CoordinateY + _visualControlModel.Height / 2),
            Convert.ToDouble(rotationAngleInDegrees) * Math.PI / 180);
    }

    private bool IsPositionAreaInValidRegion(IEnumerable<DomainLayer.Point> positionAreaPoints)
    {
        // Any single point outside the bounds rejects the whole outline.
        bool isAnyPointOutOfRange = positionAreaPoints.Any(point => point.X < 0 || point.X > _editorBottomRightCornerPoint.X ||
                                                                    point.Y < 0 || point.Y > _editorBottomRightCornerPoint.Y);

        if (!isAnyPointOutOfRange)
            return true;
        
        // Rejection has a side effect: all six properties are reset to the accepted values, not
        // only the one that changed.
        CancelUpdatingCurrentState();

        return false;
        
        void CancelUpdatingCurrentState()
        {
            _polygonTypeProperty.SetValue(_currentPolygonType, true, true);
            _rotationAngleProperty.SetValue(_currentRotationAngle, true, true);
            _coordinateXProperty.SetValue(_currentX, true, true);
            _coordinateYProperty.SetValue(_currentY, true, true);
            _widthProperty.SetValue(_currentWidth, true, true);
            _heightProperty.SetValue(_currentHeight, true, true);
        }
    }
    
    private void NotifyOnPositionAreaUpdated(IEnumerable<DomainLayer.Point> positionAreaPoints)
    {
        // Min and Max throw on an empty sequence, so the outline must have at least one point.
        List<DomainLayer.Point> points = positionAreaPoints.ToList();
        
        double minX = points.Min(point => point.X);
        double minY = points.Min(point => point.Y);
        double maxX = points.Max(point => point.X);
        double maxY = points.Max(point => point.Y);

        // Each side reports how far the outline's bounding box crosses that edge of the area, or 0
        // if it stays inside; e.g. with X = 10, width 100 and maxX = 118, differenceRight is 8.
        double differenceTop = minY < _visualControlModel.CoordinateY ? Math.Abs(_visualControlModel.CoordinateY - minY) : 0;
        double differenceRight = maxX > _visualControlModel.CoordinateX + _visualControlModel.Width ? Math.Abs(maxX - (_visualControlModel.CoordinateX + _visualControlModel.Width)) : 0;
        double differenceBottom = maxY > _visualControlModel.CoordinateY + _visualControlModel.Height ? Math.Abs(maxY - (_visualControlModel.CoordinateY + _visualControlModel.Height)) : 0;
        double differenceLeft = minX < _visualControlModel.CoordinateX ? Math.Abs(_visualControlModel.CoordinateX - minX) : 0;

        PositionAreaCalculated.Invoke(this,
            new PositionAreaCalculatedEventArgs(differenceTop, differenceRight, differenceBottom, differenceLeft));
    }

    private void UpdateCurrentPolygonPoints(IEnumerable<Point> points, double coordinateX, double coordinateY)
    {
        // A positive angle places the rotated defaults and ignores the passed points and offsets;
        // otherwise the passed relative points are shifted by the offsets, unrotated.
        if (_currentRotationAngle > 0)
        {
            IEnumerable<DomainLayer.Point> positionAreaPoints = CalculatePositionAreaPoints(_currentRotationAngle).ToList()
                .Select(point => new DomainLayer.Point(Math.Round(point.X), Math.Round(point.Y))).ToList();
            
            // On rejection the points property keeps its previous contents.
            if (!IsPositionAreaInValidRegion(positionAreaPoints))
                return;

            NotifyOnPositionAreaUpdated(positionAreaPoints);
            UpdatePointsCoordinatesProperty(positionAreaPoints);
            
            return;
        }
        
        UpdatePointsCoordinatesProperty(points.Select(point => 
            new DomainLayer.Point(coordinateX + point.X, coordinateY + point.Y)));
    }

    private void UpdatePointsCoordinatesProperty(IEnumerable<DomainLayer.Point> polygonPoints)
    {
        // The existing collection is cleared and refilled rather than replaced.
        _pointsCoordinatesProperty.Points.Clear();

        foreach (DomainLayer.Point point in polygonPoints)
            _pointsCoordinatesProperty.Points.Add(point);
    }

    private void UpdateDefaultPolygonPoints(IEnumerable<Point> points, double coordinateX, double coordinateY)
    {
        _defaultPolygonPoints.Clear();

        // Relative figure points become absolute by adding the area's top-left corner, e.g. (5, 0)
        // at X = 10, Y = 20 becomes (15, 20).
        foreach (Point point in points)
            _defaultPolygonPoints.Add(new DomainLayer.Point(coordinateX + point.X, coordinateY + point.Y));
    }
    
    private void CollapseHiddenProperties()
    {
        // Only the points-coordinates property is passed to the model's collapse call.
        _visualControlModel.CollapseProperty(_pointsCoordinatesProperty);
    }
}
