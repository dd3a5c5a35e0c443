/*
 * Exposes the TreeView's selected item as a bindable SelectedItem property on the behavior and
 * keeps the two in step both ways. Selection changes in the tree are copied into the property.
 * Setting the property marks the matching TreeViewItem as selected, and a data item rather than a
 * container is looked up among the realized containers.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class TreeViewBindableSelectedItemBehavior : Behavior<TreeView>
{
	public static readonly DependencyProperty SelectedItemProperty =
		DependencyProperty.Register("SelectedItem", typeof(object), typeof(TreeViewBindableSelectedItemBehavior),
			new FrameworkPropertyMetadata(null, OnSelectedItemChanged));

	public object SelectedItem
	{
		get => GetValue(SelectedItemProperty);
		set => SetValue(SelectedItemProperty, value);
	}

	private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
	{
		if(e.NewValue is TreeViewItem newValue)
		{
			newValue.SetValue(TreeViewItem.IsSelectedProperty, true);
		}
		else
		{
			if(sender is not TreeViewBindableSelectedItemBehavior sb || sb.AssociatedObject == null) return;
			// Only items whose containers have been generated can be found; for any other value
			// nothing is selected.
			var tvi = TreeViewHelper.ContainerFromItemRecursive(sb.AssociatedObject.ItemContainerGenerator, e.NewValue);
			tvi?.SetValue(TreeViewItem.IsSelectedProperty, true);
		}
	}

	protected override void OnAttached()
	{
		base.OnAttached();
		AssociatedObject.SelectedItemChanged += OnTreeViewSelectedItemChanged;
	}

	protected override void OnDetaching()
	{
		base.OnDetaching();
		if(AssociatedObject != null)
		{
			AssociatedObject.SelectedItemChanged -= OnTreeViewSelectedItemChanged;
		}
	}

	private void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object?> e)
	{
		// Copying back a value equal to the current one raises no property change, so the two
		// directions don't loop.
		SelectedItem = e.NewValue;
	}
}
