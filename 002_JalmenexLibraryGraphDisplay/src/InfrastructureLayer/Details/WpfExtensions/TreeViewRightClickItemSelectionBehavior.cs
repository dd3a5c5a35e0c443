/*
 * Makes a right mouse press select the TreeViewItem under the pointer, using the tunneling preview
 * event so the item is selected before the tree handles the click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class TreeViewRightClickItemSelectionBehavior : Behavior<TreeView>
{
	protected override void OnAttached()
	{
		base.OnAttached();
		AssociatedObject.PreviewMouseRightButtonDown += OnControlPreviewMouseRightButtonDown;
	}

	private void OnControlPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
	{
		var treeviewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);
		if(treeviewItem != null)
		{
			treeviewItem.IsSelected = true;
			// Marking the preview event handled also marks the paired bubbling
			// MouseRightButtonDown handled, so only handlers registered for handled events still
			// receive it.
			e.Handled = true;
		}
	}

	protected override void OnDetaching()
	{
		base.OnDetaching();
		AssociatedObject.PreviewMouseRightButtonDown -= OnControlPreviewMouseRightButtonDown;
	}

	static TreeViewItem? VisualUpwardSearch(DependencyObject? source)
	{
		while(source != null && !(source is TreeViewItem)) source = VisualTreeHelper.GetParent(source);

		return source as TreeViewItem;
	}
}
