/*
 * Fits a ScalableCanvas inside a container element by setting its Scale. The scale keeps the
 * canvas, at its current actual size, within the container less 10 units on each axis. The
 * container comes from the Parent attached property, which is read once when the behavior
 * attaches. The scale is recomputed when the container loads and whenever it resizes.
 */
using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using Jalmenex.LibraryGraphDisplay.Controls;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class ScaleCanvasToContainerSizeBehavior : Behavior<ScalableCanvas>
{
	public static readonly DependencyProperty ParentProperty =
		DependencyProperty.RegisterAttached("Parent", typeof(FrameworkElement), typeof(ScaleCanvasToContainerSizeBehavior), new PropertyMetadata(null));

	private FrameworkElement? _parent;
	public static FrameworkElement GetParent(DependencyObject obj) => (FrameworkElement)obj.GetValue(ParentProperty);
	public static void SetParent(DependencyObject obj, FrameworkElement value) => obj.SetValue(ParentProperty, value);

	protected override void OnAttached()
	{
		base.OnAttached();
		// Parent is read from the behavior object itself, so it has to be set on the behavior
		// before it attaches; setting it later has no effect.
		_parent = GetParent(this);
		if(_parent == null) return;
		_parent.SizeChanged += OnParentSizeChanged;
		_parent.Loaded += OnParentLoaded;
	}

	private void OnParentLoaded(object sender, RoutedEventArgs e)
	{
		SetScaleByParentSize(_parent!.RenderSize);
	}

	protected override void OnDetaching()
	{
		base.OnDetaching();
		if(_parent == null) return;
		_parent.SizeChanged -= OnParentSizeChanged;
		_parent.Loaded -= OnParentLoaded;
	}

	private void OnParentSizeChanged(object sender, SizeChangedEventArgs e)
	{
		SetScaleByParentSize(e.NewSize);
	}

	private void SetScaleByParentSize(Size parentSize)
	{
		// Example: a 500 by 300 container and a 1000 by 400 canvas give ratios 0.49 and 0.725, and
		// the smaller, 0.49, is used so both sides fit.
		var hs = ( parentSize.Width - 10 ) / AssociatedObject.ActualWidth;
		var ws = ( parentSize.Height - 10 ) / AssociatedObject.ActualHeight;
		AssociatedObject.Scale = Math.Min(hs, ws);
	}
}
