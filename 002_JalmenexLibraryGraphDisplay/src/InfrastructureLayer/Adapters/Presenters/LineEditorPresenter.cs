using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;


namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;


/// <summary>
/// Presenter для редактора линии.
/// </summary>
public sealed class LineEditorPresenter
{
    /// <summary>
    /// Высота/ширина по умолчанию.
    /// </summary>
    private const double DefaultControlSize = 1;
    
    /// <summary>
    /// Точность.
    /// </summary>
    private const double Precision = 0.0001;

    /// <summary>
    /// Модель контрола в канвасе.
    /// </summary>
    private readonly VisualControlModel _controlModel;

    /// <summary>
    /// X контрола в канвасе.
    /// </summary>
    private readonly BasePropertyElement _controlX;

    /// <summary>
    /// Y контрола в канвасе.
    /// </summary>
    private readonly BasePropertyElement _controlY;

    /// <summary>
    /// Свойства контрола в канвасе.
    /// </summary>
    private readonly PropertyPointsCoordinates _coordinatesProperty;

    /// <summary>
    /// Событие вызывает при любой трансформации координат линии.
    /// </summary>
    public event EventHandler PointCoordinatesChanged;

    /// <summary>
    /// Координаты всех линий относительно контрола.
    /// </summary>
    public System.Windows.Media.PointCollection RelativePoints { get; }
    
    /// <summary>
    /// Координаты всех линий в канвасе.
    /// </summary>
    public List<Point> AbsolutePoints { get; }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="model">Информация об элементах контрола из его редактора.</param>
    public LineEditorPresenter(VisualControlModel model)
    {
        // Relative points are kept in a WPF collection so a bound polyline can use them directly;
        // absolute points stay in the model's own list.
        RelativePoints = new System.Windows.Media.PointCollection();
        _controlModel = model;
        // The control starts one unit high so a line with no points or a flat line still has a
        // nonzero size.
        _controlModel.Height = DefaultControlSize;
        
        _controlX = model.GetProperty("CoordinateX");
        // Position is captured before point handling because recalculating relative coordinates
        // moves the control to the bounding box of the points.
        double prevControlX = Convert.ToDouble(_controlX.Value);
        _controlY = model.GetProperty("CoordinateY");
        double prevControlY = Convert.ToDouble(_controlY.Value);
        
        SubscribeOnControlCoordinatesChanges();
        
        _coordinatesProperty = model.GetProperty<PropertyPointsCoordinates>("PointsCoordinates");
        AbsolutePoints = _coordinatesProperty.Points;
        
        // With no points the control keeps its position and no relative points exist.
        if (AbsolutePoints.Count > 0)
        {
            foreach (Point point in AbsolutePoints)
            {
                SubscribeOnPointChanges(point);
            }
            CalculateRelativeCoordinates();
            
            // The saved position is put back only when it differs by more than the tolerance.
            // Writing it raises the coordinate handler, which shifts every absolute point by the
            // same offset from their relative positions.
            if (Math.Abs(prevControlX - Convert.ToDouble(_controlX.Value)) > Precision)
            {
                _controlX.Value = prevControlX;
            }
            if (Math.Abs(prevControlY - Convert.ToDouble(_controlY.Value)) > Precision)
            {
                _controlY.Value = prevControlY;
            }
        }

        CollapseInnerProperties(model);
    }

    /// <summary>
    /// Свернуть свойства контрола в канвасе.
    /// </summary>
    /// <param name="model">Модель контрола в канвасе.</param>
    private static void CollapseInnerProperties(VisualControlModel model)
    {
        // Properties missing on this model are skipped rather than treated as errors.
        static void TryCollapseProperty(string propertyName, VisualControlModel model)
        {
            BasePropertyElement property = model.TryGetProperty(propertyName);
            if (property is not null)
            {
                model.CollapseProperty(property);
            }
        }
        // Position and size follow the points, so they are hidden from direct editing.
        TryCollapseProperty("CoordinateX", model);
        TryCollapseProperty("CoordinateY", model);
        TryCollapseProperty("Height", model);
        TryCollapseProperty("Width", model);
    }

    /// <summary>
    /// Добавить точку.
    /// </summary>
    /// <param name="point">Координаты точки в канвасе.</param>
    public void AddPoint(Point point)
    {
        AbsolutePoints.Add(point);
        SubscribeOnPointChanges(point);
        CalculateRelativeCoordinates();
    }

    /// <summary>
    /// Добавить несколько точек.
    /// </summary>
    /// <param name="points">Координаты добавляемых точек в канвасе.</param>
    public void AddPoints(params Point[] points)
    {
        AbsolutePoints.AddRange(points);
        foreach (Point point in points)
        {
            SubscribeOnPointChanges(point);
        }
        CalculateRelativeCoordinates();
    }
    
    /// <summary>
    /// Обновить координаты точки на канвасе.
    /// </summary>
    /// <param name="pointIndex">Индекс точки, координаты которого нужно изменить.</param>
    /// <param name="newValueX">Новое значение для координаты X.</param>
    /// <param name="newValueY">Новое значение для координаты Y.</param>
    public void UpdatePointAbsoluteCoordinates(int pointIndex, double newValueX, double newValueY)
    {
        // The point is detached while both coordinates change so its own handler does not
        // recalculate between the X and Y writes.
        UnsubscribeOnPointChanges(AbsolutePoints[pointIndex]);
        AbsolutePoints[pointIndex].X = newValueX;
        AbsolutePoints[pointIndex].Y = newValueY;
        CalculateRelativeCoordinates();
        SubscribeOnPointChanges(AbsolutePoints[pointIndex]);
    }

    /// <summary>
    /// Обновить текущие координаты точек на канвасе.
    /// </summary>
    public void UpdateAbsoluteCoordinates()
    {
        // Reapplies the current control position to every point, as if the control had just moved.
        OnControlCoordinatesChanged(null, null!);
    }

    /// <summary>
    /// Удалить точку с указанным индексом.
    /// </summary>
    /// <param name="pointIndex">Индекс удаляемой точки.</param>
    public void RemovePointAt(int pointIndex)
    {
        // Indexes past the end are ignored; a negative index still throws from the list.
        if (pointIndex >= AbsolutePoints.Count)
        {
            return;
        }
        
        UnsubscribeOnPointChanges(AbsolutePoints[pointIndex]);
        AbsolutePoints.RemoveAt(pointIndex);
        CalculateRelativeCoordinates();
    }

    /// <summary>
    /// Подписать на координаты точки.
    /// </summary>
    /// <param name="point">Точка, координаты которой отслеживаются.</param>
    private void SubscribeOnPointChanges(Point point)
    {
        point.SubscribeOnCoordinatesChanged(OnPointCoordinateChanged);
    }

    /// <summary>
    /// Отписаться от координат точки.
    /// </summary>
    /// <param name="point">Точка, координаты которой отслеживаются.</param>
    public void UnsubscribeOnPointChanges(Point point)
    {
        point.UnsubscribeOnCoordinatesChanged(OnPointCoordinateChanged);
    }

    /// <summary>
    /// Вызывается при изменении координат точки.
    /// </summary>
    private void OnPointCoordinateChanged(object sender, EventArgs e)
    {
        CalculateRelativeCoordinates();
        PointCoordinatesChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Подписаться на координаты контрола в канвасе.
    /// </summary>
    private void SubscribeOnControlCoordinatesChanges()
    {
        _controlX.ValueChanged += OnControlCoordinatesChanged;
        _controlY.ValueChanged += OnControlCoordinatesChanged;
    }
    
    /// <summary>
    /// Отписаться от координат контрола в канвасе.
    /// </summary>
    public void UnsubscribeOnControlCoordinatesChanges()
    {
        _controlX.ValueChanged -= OnControlCoordinatesChanged;
        _controlY.ValueChanged -= OnControlCoordinatesChanged;
    }
    
    /// <summary>
    /// Вызывается при изменении координат контрола в канвасе.
    /// </summary>
    private void OnControlCoordinatesChanged(object sender, PropertyValueEventArgs e)
    {
        // Points are detached while being moved, otherwise each write would recalculate the
        // bounding box midway through the loop.
        foreach (Point point in AbsolutePoints)
        {
            UnsubscribeOnPointChanges(point);
        }
        
        // Each absolute point is rebuilt as its relative offset plus the control position. For
        // example, relative (3, 4) with the control at (10, 20) becomes (13, 24).
        for (int i = 0; i < RelativePoints.Count; i++)
        {
            AbsolutePoints[i].X = RelativePoints[i].X + Convert.ToDouble(_controlX.Value);
            AbsolutePoints[i].Y = RelativePoints[i].Y + Convert.ToDouble(_controlY.Value);
        }

        foreach (Point point in AbsolutePoints)
        {
            SubscribeOnPointChanges(point);
        }
    }

    /// <summary>
    /// Рассчитать координаты точек относительно контрола.
    /// </summary>
    private void CalculateRelativeCoordinates()
    {
        if (AbsolutePoints.Count == 0)
        {
            RelativePoints.Clear();
            NotifyCoordinatesChanged();
            return;
        }

        double minX = AbsolutePoints.Min(item => item.X);
        double minY = AbsolutePoints.Min(item => item.Y);
        double maxX = AbsolutePoints.Max(item => item.X);
        double maxY = AbsolutePoints.Max(item => item.Y);

        // Moving the control below would otherwise re-enter the coordinate handler and shift the
        // points that are being measured.
        UnsubscribeOnControlCoordinatesChanges();
        // The control becomes the bounding box of the points. For points (2, 5) and (8, 5) that is
        // X 2, Y 5, width 6 and height 0, which becomes 1 below.
        UpdateControlLayout(minX, minY, maxX - minX, maxY - minY);
        ChangeRelativePoints(minX, minY);
        NotifyCoordinatesChanged();
        SubscribeOnControlCoordinatesChanges();
    }

    /// <summary>
    /// Обновить параметры контрола в канвасе.
    /// </summary>
    /// <param name="newX">Координата X в канвасе.</param>
    /// <param name="newY">Координата Y в канвасе.</param>
    /// <param name="newWidth">Ширина контрола.</param>
    /// <param name="newHeight">Высота контрола.</param>
    private void UpdateControlLayout(double newX, double newY, double newWidth, double newHeight)
    {
        bool IsControlShrinking()
        {
            return newWidth < _controlModel.Width || newHeight < _controlModel.Height;
        }
        
        void UpdateControlCoordinates()
        {
            _controlModel.CoordinateX = newX;
            _controlModel.CoordinateY = newY;
        }

        void UpdateControlSize()
        {
            _controlModel.Width = newWidth;
            _controlModel.Height = newHeight;
        }
        
        // Zero size is replaced by one unit so a horizontal or vertical line keeps a visible
        // control.
        if (newHeight <= 0.0D)
        {
            newHeight = DefaultControlSize;
        }

        if (newWidth <= 0.0D)
        {
            newWidth = DefaultControlSize;
        }
        
        // When shrinking, size is set before position, and when growing, position first, so the
        // intermediate layout never goes beyond either the old box or the new one.
        if (IsControlShrinking())
        {
            UpdateControlSize();
            UpdateControlCoordinates();
        }
        else
        {
            UpdateControlCoordinates();
            UpdateControlSize();
        }
    }

    /// <summary>
    /// Изменить относительные координаты точек.
    /// <param name="offsetX">Отступ от абсциссы.</param>
    /// <param name="offsetY">Отступ от ординаты.</param>
    /// </summary>
    private void ChangeRelativePoints(double offsetX, double offsetY)
    {
        // Relative points are rebuilt from scratch, so their count and order always match the
        // absolute points.
        RelativePoints.Clear();
        foreach (Point absolutePoint in AbsolutePoints)
        {
            RelativePoints.Add(new System.Windows.Point(
                absolutePoint.X - offsetX, absolutePoint.Y - offsetY));
        }
    }

    /// <summary>
    /// Уведомление о том, что координаты изменились.
    /// </summary>
    private void NotifyCoordinatesChanged()
    {
        _coordinatesProperty?.NotifyCoordinatesChanged();
    }
}
