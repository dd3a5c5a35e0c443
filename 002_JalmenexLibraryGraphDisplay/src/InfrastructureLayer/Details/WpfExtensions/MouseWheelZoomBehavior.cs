/*
 * Adds Ctrl plus mouse-wheel zoom to any FrameworkElement. Each wheel event changes Scale by one
 * ScaleStep, up or down, and clamps the result between MinScale and MaxScale. Scale binds two-way
 * by default, so the bound source receives each new level. The behavior itself applies no scale to
 * the element.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class MouseWheelZoomBehavior : Behavior<FrameworkElement>
{
    /// <summary>
    /// Defaults are a scale of 1, bounds of 0.2 and 4.5, and a step of 0.1.
    /// </summary>
    public static readonly DependencyProperty ScaleProperty =
        DependencyProperty.Register("Scale", typeof(float), typeof(MouseWheelZoomBehavior),
            new FrameworkPropertyMetadata(1f, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty MinScaleProperty =
        DependencyProperty.Register("MinScale", typeof(float), typeof(MouseWheelZoomBehavior),
            new PropertyMetadata(.2f));

    public static readonly DependencyProperty MaxScaleProperty =
        DependencyProperty.Register("MaxScale", typeof(float), typeof(MouseWheelZoomBehavior), new PropertyMetadata(4.5f));

    public static readonly DependencyProperty ScaleStepProperty =
        DependencyProperty.Register("ScaleStep", typeof(float), typeof(MouseWheelZoomBehavior),
            new PropertyMetadata(.1f));

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.MouseWheel += OnMouseWheel;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.MouseWheel -= OnMouseWheel;
        base.OnDetaching();
    }

    private void OnMouseWheel(object sender, MouseWheelEventArgs e)
    {
        // Without either Ctrl key the event stays unhandled, so normal wheel scrolling goes ahead.
        if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl)) 
            return;
        
        // Only the sign of Delta counts, so a large Delta still moves one step, and a Delta of 0
        // steps down. For example, at 4.45 a step up gives 4.55, which is clamped to 4.5.
        var newScale = e.Delta > 0 ? ScaleStep : -ScaleStep;
        Scale = CheckScale(Scale + newScale);
        // Marking the event handled keeps ancestors such as a ScrollViewer from also scrolling on
        // it.
        e.Handled = true;
    }

    private float CheckScale(float scale)
    {
        return scale > MaxScale ? MaxScale :
            scale < MinScale ? MinScale : scale;
    }

    public float Scale
    {
        get => (float) GetValue(ScaleProperty);
        set => SetValue(ScaleProperty, value);
    }

    public float MinScale
    {
        get => (float) GetValue(MinScaleProperty);
        set => SetValue(MinScaleProperty, value);
    }

    public float MaxScale
    {
        get => (float) GetValue(MaxScaleProperty);
        set => SetValue(MaxScaleProperty, value);
    }

    public float ScaleStep
    {
        get => (float) GetValue(ScaleStepProperty);
        set => SetValue(ScaleStepProperty, value);
    }
}
