/*
 * Adds multi-selection to a TreeView through attached properties. Turning IsMultipleSelection on
 * hooks left and right mouse-down handlers that find the clicked TreeViewItem and apply plain,
 * Ctrl-toggle or Shift-range selection. SetIsItemSelected stores each item's state and mirrors it
 * into SelectedItems by Header. StartItem is the anchor, and Ctrl and Shift act only among the
 * anchor's siblings. Assigning a one-element SelectedItems selects that item's container when it
 * is found.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class TreeViewMultipleSelectionAttached : DependencyObject
{
	public static readonly DependencyProperty IsMultipleSelectionProperty =
		DependencyProperty.RegisterAttached("IsMultipleSelection", typeof(bool), typeof(TreeViewMultipleSelectionAttached),
			new PropertyMetadata(false, OnMultipleSelectionPropertyChanged));

	public static readonly DependencyProperty IsItemSelectedProperty =
		DependencyProperty.RegisterAttached("IsItemSelected", typeof(bool), typeof(TreeViewMultipleSelectionAttached), new PropertyMetadata(false));

	/// <summary>
	/// For items generated from an ItemsSource the Header is the data item, so the collection holds
	/// data objects; it binds two-way by default.
	/// </summary>
	public static readonly DependencyProperty SelectedItemsProperty =
		DependencyProperty.RegisterAttached("SelectedItems", typeof(ObservableCollection<object>), typeof(TreeViewMultipleSelectionAttached),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemsPropertyChanged));

	private static readonly DependencyProperty StartItemProperty =
		DependencyProperty.RegisterAttached("StartItem", typeof(TreeViewItem), typeof(TreeViewMultipleSelectionAttached), new PropertyMetadata());

	public static bool GetIsMultipleSelection(TreeView element) =>
		(bool)element.GetValue(IsMultipleSelectionProperty);

	public static void SetIsMultipleSelection(TreeView element, bool value) =>
		element.SetValue(IsMultipleSelectionProperty, value);

	private static void OnMultipleSelectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if(d is not TreeView treeView) return;
		if(e.NewValue is not bool newValue) return;

		if(newValue)
		{
			// The final true makes the handler run even after an item has already marked the mouse
			// event handled.
			treeView.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnTreeViewItemClicked), true);
			treeView.AddHandler(UIElement.MouseRightButtonDownEvent, new MouseButtonEventHandler(OnTreeViewItemRightClicked), true);
		}
		else
		{
			treeView.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnTreeViewItemClicked));
			treeView.RemoveHandler(UIElement.MouseRightButtonDownEvent, new MouseButtonEventHandler(OnTreeViewItemRightClicked));
		}
	}

	private static void OnTreeViewItemClicked(object sender, MouseButtonEventArgs e)
	{
		var treeViewItem = FindTreeViewItem(e.OriginalSource as DependencyObject);
		if(sender is not TreeView treeView || treeViewItem == null) return;

		// Modifiers are compared exactly, so holding Ctrl with Shift matches neither branch and
		// ends in a single selection.
		if(Keyboard.Modifiers == ModifierKeys.Control) // добавляем элемент к выделенным
		{
			SelectMultipleItemsFreely(treeView, treeViewItem);
			return;
		}

		if(Keyboard.Modifiers == ModifierKeys.Shift) // добавляем непрерывно элементы к выделенным
		{
			SelectMultipleItemsContinuously(treeView, treeViewItem);
			return;
		}

		// выделяем текущий элемент и снимаем выделение с остальных
		SelectSingleItem(treeView, treeViewItem);
	}

	private static void OnTreeViewItemRightClicked(object sender, MouseButtonEventArgs e)
	{
		var treeViewItem = FindTreeViewItem(e.OriginalSource as DependencyObject);
		if(sender is not TreeView treeView || treeViewItem == null) return;

		// With no modifier, right-clicking an item whose Header is already selected keeps the
		// whole selection; any other right-click acts like a left click.
		if(Keyboard.Modifiers == ModifierKeys.None)
		{
			if(!GetSelectedItems(treeView).Contains(treeViewItem.Header))
			{
				OnTreeViewItemClicked(sender, e);
			}
		}
		else
		{
			OnTreeViewItemClicked(sender, e);
		}
	}

	private static TreeViewItem? FindTreeViewItem(DependencyObject? dependencyObject)
	{
		// Walks up the visual tree from the hit element; a click outside any item gives null and
		// is ignored.
		return dependencyObject switch
		{
			null => null,
			TreeViewItem item => item,
			_ => FindTreeViewItem(VisualTreeHelper.GetParent(dependencyObject))
		};
	}

	private static void SelectSingleItem(TreeView treeView, TreeViewItem treeViewItem)
	{
		// Clearing first empties SelectedItems, so afterwards the collection holds only this
		// item's Header and the item becomes the new anchor.
		DeselectAllItems(treeView, null);
		SetIsItemSelected(treeViewItem, true);
		SetStartItem(treeView, treeViewItem);
	}

	/// <summary>
	/// Called with a TreeView, it clears SelectedItems and then unsets every realized container
	/// beneath it; the recursion passes only the item. Containers not yet generated come back null
	/// from ContainerFromIndex and are skipped.
	/// </summary>
	private static void DeselectAllItems(TreeView? treeView, TreeViewItem? treeViewItem)
	{
		if(treeView != null)
		{
			GetSelectedItems(treeView).Clear();
			for(var i = 0; i < treeView.Items.Count; i++)
				if(treeView.ItemContainerGenerator.ContainerFromIndex(i) is TreeViewItem item)
				{
					SetIsItemSelected(item, false);
					DeselectAllItems(null, item);
				}
		}
		else if(treeViewItem != null)
		{
			for(var i = 0; i < treeViewItem.Items.Count; i++)
				if(treeViewItem.ItemContainerGenerator.ContainerFromIndex(i) is TreeViewItem item)
				{
					SetIsItemSelected(item, false);
					DeselectAllItems(null, item);
				}
		}
	}

	public static bool GetIsItemSelected(TreeViewItem element) =>
		(bool)element.GetValue(IsItemSelectedProperty);

	public static void SetIsItemSelected(TreeViewItem element, bool value)
	{
		element.SetValue(IsItemSelectedProperty, value);
		// The owning TreeView is found by walking visual parents; adding on true and removing on
		// false keeps the collection in step with the flag.
		var selectedItems = GetSelectedItems(FindTreeView(element)!);
		if(value)
		{
			selectedItems.Add(element.Header);
		}
		else
		{
			selectedItems.Remove(element.Header);
		}
	}

	private static TreeView? FindTreeView(DependencyObject? dependencyObject)
	{
		return dependencyObject switch
		{
			null => null,
			TreeView item => item,
			_ => FindTreeView(VisualTreeHelper.GetParent(dependencyObject))
		};
	}

	public static ObservableCollection<object> GetSelectedItems(TreeView element) =>
		( element?.GetValue(SelectedItemsProperty) as ObservableCollection<object> ) ?? new ObservableCollection<object>();

	public static void SetSelectedItems(TreeView element, ObservableCollection<object> value) =>
		element.SetValue(SelectedItemsProperty, value);

	private static void OnSelectedItemsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if(d is not TreeView treeView) return;

		// Reacts only to a newly assigned collection with exactly one element, not to later Add or
		// Remove calls on it. Example: assigning [x] selects x's container alone; SelectSingleItem
		// empties that same collection before adding the Header back.
		if(e.NewValue is not IList curSelectedItems || curSelectedItems.Count != 1) return;

		var tvi = ContainerFromItemRecursive(treeView.ItemContainerGenerator, curSelectedItems[0]);
		if(tvi != null) SelectSingleItem(treeView, tvi);
	}

	// рекурсивный поиск TreeViewItem по объекту
	private static TreeViewItem? ContainerFromItemRecursive(ItemContainerGenerator? root, object? item)
	{
		// Same depth-first search as TreeViewHelper.ContainerFromItemRecursive: the direct
		// container first, then each realized child's generator in turn.
		if(root == null) return null;

		var treeViewItem = root.ContainerFromItem(item) as TreeViewItem;
		if(treeViewItem != null) return treeViewItem;

		var pInfo = typeof(ItemContainerGenerator).GetProperty("Items", BindingFlags.Public | BindingFlags.Instance);
		if(pInfo == null) return null;
		var items = pInfo.GetValue(root, null) as IEnumerable<object> ?? System.Linq.Enumerable.Empty<object>();

		foreach(var obj in items)
		{
			treeViewItem = root.ContainerFromItem(obj) as TreeViewItem;
			if(treeViewItem == null) continue;
			var tvi = ContainerFromItemRecursive(treeViewItem.ItemContainerGenerator, item);
			if(tvi != null)  return tvi;
		}

		return null;
	}

	private static TreeViewItem? GetStartItem(TreeView element) => (TreeViewItem)element.GetValue(StartItemProperty);
	private static void SetStartItem(TreeView element, TreeViewItem? value) => element.SetValue(StartItemProperty, value);

	/// <summary>
	/// Ctrl-click toggles one item and is ignored if an anchor exists under a different parent.
	/// Without an anchor, the item becomes the anchor if it ends up selected; with one, the anchor
	/// is dropped once nothing is selected. Example: Ctrl-click A anchors A, Ctrl-click sibling B
	/// adds B, and Ctrl-clicking B then A clears both and the anchor.
	/// </summary>
	private static void SelectMultipleItemsFreely(TreeView treeView, TreeViewItem treeViewItem)
	{
		var startTreeViewItem = GetStartItem(treeView);
		if(startTreeViewItem != null && GetSelectedTreeViewItemParent(startTreeViewItem) != GetSelectedTreeViewItemParent(treeViewItem)) return;
		SetIsItemSelected(treeViewItem, !GetIsItemSelected(treeViewItem));
		if(startTreeViewItem == null)
		{
			if(GetIsItemSelected(treeViewItem))
				SetStartItem(treeView, treeViewItem);
		}
		else
		{
			if(GetSelectedItems(treeView).Count == 0)
				SetStartItem(treeView, null);
		}
	}

	private static void SelectMultipleItemsContinuously(TreeView treeView, TreeViewItem treeViewItem)
	{
		var startTreeViewItem = GetStartItem(treeView);
		// Without an anchor a Shift-click does nothing.
		if(startTreeViewItem != null)
		{
			var itemsControl = GetSelectedTreeViewItemParent(startTreeViewItem);
			// A Shift-click under a different parent than the anchor does nothing, as with Ctrl.
			if(GetSelectedTreeViewItemParent(treeViewItem) != itemsControl) return;
			if(startTreeViewItem == treeViewItem)
			{
				SelectSingleItem(treeView, treeViewItem);
			}
			else
			{
				// Collects all realized items depth first and clears the selection. It then walks
				// the list, flipping select at the anchor and at the clicked item and marking the
				// anchor's siblings seen while select is on. Example: for siblings A, B, C, D with
				// anchor B, Shift-click D selects B, C and D, skips C's children and keeps B as
				// the anchor.
				var allItems = new List<TreeViewItem>();
				GetAllItems(treeView, allItems);

				DeselectAllItems(treeView, null);
				var select = false;
				foreach(var item in allItems)
				{
					var currentItemsControl = GetSelectedTreeViewItemParent(item);
					var itemsInTheSameList = itemsControl == currentItemsControl;
					if((item == treeViewItem || item == startTreeViewItem) && itemsInTheSameList)
					{
						select = !select;
						SetIsItemSelected(item, true);
					}
					else if(select && itemsInTheSameList)
					{
						SetIsItemSelected(item, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the nearest TreeViewItem or TreeView above the item in the visual tree; this is the
	/// key that decides whether two items are siblings, and null if neither is found.
	/// </summary>
	private static ItemsControl? GetSelectedTreeViewItemParent(TreeViewItem? item)
	{
		if(item == null) return null;

		var parent = VisualTreeHelper.GetParent(item);
		while(!(parent is TreeViewItem || parent is TreeView))
		{
			if(parent == null) return null;
			parent = VisualTreeHelper.GetParent(parent);
		}

		return parent as ItemsControl;
	}

	private static void GetAllItems(ItemsControl control, ICollection<TreeViewItem> allItems)
	{
		// Only realized containers are added, in pre-order, each item before its children.
		for(var i = 0; i < control.Items.Count; i++)
		{
			if(control.ItemContainerGenerator.ContainerFromIndex(i) is TreeViewItem currentChild)
			{
				allItems.Add(currentChild);
				GetAllItems(currentChild, allItems);
			}
		}
	}
}
