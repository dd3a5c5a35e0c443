/*
 * Canvas behavior that draws two short extra polylines over the ends of an arrow line so that the
 * ends look rounded. Each polyline runs from a neighbouring point to an end point and back, takes
 * the bound LineColor and StrokeThickness, and uses round joins. When LinePoints is assigned, the
 * behavior subscribes to that collection's Changed event and rebuilds BeginPoints and EndPoints
 * from its first two and last two points. The polylines are added to the canvas on attach and
 * removed on detach.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;

/// <summary>
/// Поведение для связи для рисовки скруглений на концах стрелки
/// </summary>
public class RoundedLineBehavior : Behavior<Canvas>
{
    /// <summary>
    /// Свойство зависимости для точек стрелки
    /// </summary>
    public static readonly DependencyProperty LinePointsProperty = 
        DependencyProperty.Register(
            nameof(LinePoints), 
            typeof(PointCollection),
            typeof(RoundedLineBehavior),
            new PropertyMetadata(default,OnLinePointsChanged));

    /// <summary>
    /// Rounding needs at least one segment. With fewer points, UpdateRounding leaves the previous
    /// end polylines as they were.
    /// </summary>
    private const int MinValidLinePointsCount = 2;

    /// <summary>
    /// Точки начального закругления
    /// </summary>
    public PointCollection BeginPoints { get; set; }

    /// <summary>
    /// Точки конечного закругления
    /// </summary>
    public PointCollection EndPoints { get; set; }

    /// <summary>
    /// Линия начального скругления
    /// </summary>
    public Polyline LineBeginRounding { get; set; }

    /// <summary>
    /// Линия конечного скругления
    /// </summary>
    public Polyline LineEndRounding { get; set; }

    /// <summary>
    /// Конструктор
    /// </summary>
    public RoundedLineBehavior()
    {
        BeginPoints = new PointCollection();
        EndPoints = new PointCollection();
        LineBeginRounding = new Polyline();
        LineEndRounding = new Polyline();

        // The bindings use this behavior as their source, so each polyline follows LineColor,
        // StrokeThickness and the point collection property named here.
        InitializeLine(LineBeginRounding, nameof(BeginPoints));
        InitializeLine(LineEndRounding, nameof(EndPoints));
    }

    private void InitializeLine(Polyline polyline, string pointCollectionName)
    {
        polyline.SetBinding(
            Polyline.StrokeProperty,
            new Binding(nameof(LineColor))
            {
                Source = this
            });

        polyline.SetBinding(
            Polyline.StrokeThicknessProperty,
            new Binding(nameof(StrokeThickness))
            {
                Source = this
            });

        polyline.SetBinding(
            Polyline.PointsProperty,
            new Binding(pointCollectionName)
            {
                Source = this
            });

        // The polyline doubles back on itself at the end point, and a round join draws that
        // 180-degree turn as a semicircle, which gives the rounded end.
        polyline.StrokeLineJoin = PenLineJoin.Round;
    }

    /// <summary>
    /// Точки линии стрелки
    /// </summary>
    public PointCollection LinePoints
    {
        get => (PointCollection)GetValue(LinePointsProperty);
        set => SetValue(LinePointsProperty, value);
    }

    /// <summary>
    /// Толщина линии стрелки
    /// </summary>
    public int StrokeThickness
    {
        get => (int)GetValue(StrokeThicknessProperty);
        set => SetValue(StrokeThicknessProperty, value);
    }

    /// <summary>
    /// Свойство зависимости StrokeThickness
    /// </summary>
    public static readonly DependencyProperty StrokeThicknessProperty =
        DependencyProperty.Register(
            nameof(StrokeThickness),
            typeof(int),
            typeof(RoundedLineBehavior),
            new PropertyMetadata(1));

    /// <summary>
    /// Цвет линии
    /// </summary>
    public Brush LineColor
    {
        get => (Brush)GetValue(LineColorProperty);
        set => SetValue(LineColorProperty, value);
    }

    /// <summary>
    /// Свойство зависимости LineColor
    /// </summary>
    public static readonly DependencyProperty LineColorProperty =
        DependencyProperty.Register(
            nameof(LineColor),
            typeof(Brush),
            typeof(RoundedLineBehavior),
            new PropertyMetadata(Brushes.Black));

    /// <inheritdoc />
    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.Children.Add(LineBeginRounding);
        AssociatedObject.Children.Add(LineEndRounding);
    }

    /// <inheritdoc />
    protected override void OnDetaching()
    {
        base.OnDetaching();
        AssociatedObject.Children.Remove(LineBeginRounding);
        AssociatedObject.Children.Remove(LineEndRounding);
        // Unsubscribing stops the point collection from calling UpdateRounding on a behavior that
        // has left its canvas.
        if (LinePoints != null)
        {
            LinePoints.Changed -= OnPointsChanged;
        }
    }

    /// <summary>
    /// Runs when LinePoints is given a new collection. Changes to the contents of that same
    /// collection arrive through OnPointsChanged instead.
    /// </summary>
    private static void OnLinePointsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is RoundedLineBehavior behavior)
        {
            behavior.SubscribeOnPointCollectionChanged();
        }
    }

    private void SubscribeOnPointCollectionChanged()
    {
        if (LinePoints == null)
        {
            return;
        }

        // Rebuilding right away covers points that were already in the collection when it was
        // assigned.
        LinePoints.Changed += OnPointsChanged;
        UpdateRounding();
    }

    private void OnPointsChanged(object sender, EventArgs e)
    {
        UpdateRounding();
    }

    private void UpdateRounding()
    {
        if (LinePoints.Count < MinValidLinePointsCount)
        {
            return;
        }

        BeginPoints.Clear();
        // Example: for points (0,0),(10,0),(20,5), BeginPoints becomes (10,0),(0,0),(10,0) and
        // EndPoints becomes (10,0),(20,5),(10,0). With exactly two points, both polylines trace
        // the same single segment.
        BeginPoints.Add(LinePoints[1]);
        BeginPoints.Add(LinePoints[0]);
        BeginPoints.Add(LinePoints[1]);

        EndPoints.Clear();
        EndPoints.Add(LinePoints[^2]);
        EndPoints.Add(LinePoints[^1]);
        EndPoints.Add(LinePoints[^2]);

    }
}
