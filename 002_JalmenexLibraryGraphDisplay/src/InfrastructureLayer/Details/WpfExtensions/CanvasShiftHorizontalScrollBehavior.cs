/*
 * Turns Shift plus mouse wheel over a ScalableCanvas into horizontal scrolling of its
 * ScrollViewer.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows.Input;
using Jalmenex.LibraryGraphDisplay.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class CanvasShiftHorizontalScrollBehavior : Behavior<ScalableCanvas>
{
	protected override void OnAttached()
	{
		base.OnAttached();
		
		AssociatedObject.MouseWheel += OnMouseScroll;
	}

	protected override void OnDetaching()
	{
		base.OnDetaching();
		
		AssociatedObject.MouseWheel -= OnMouseScroll;
	}

	private void OnMouseScroll(object sender, MouseWheelEventArgs e)
	{
		var modiefire = Keyboard.Modifiers;
		// Requires Shift alone; Shift combined with Ctrl or Alt falls through to normal wheel
		// handling.
		if (modiefire != ModifierKeys.Shift)
			return;

		var scrollViewer = AssociatedObject.ScrollViewer;
		// A wheel turn toward the user has a negative delta, so subtracting it scrolls right.
		// Marking the event handled also stops the normal vertical scroll.
		scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - e.Delta);
		e.Handled = true;
	}
}
