/*
 * Finds the TreeViewItem generated for a data item anywhere in a tree, searching depth first and
 * returning null when none is found.
 */
using System.Linq;
using System.Windows.Controls;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

internal static class TreeViewHelper
{
	// рекурсивный поиск TreeViewItem по объекту
	public static TreeViewItem? ContainerFromItemRecursive(ItemContainerGenerator? root, object? item)
	{
		if(root == null) return null;

		var treeViewItem = root.ContainerFromItem(item) as TreeViewItem;
		if(treeViewItem != null) return treeViewItem;

		// Child items are read by reflection on the generator's public Items property. If that
		// property can't be read, the search ends with null, and only realized containers are
		// descended into.
		var pInfo = typeof(ItemContainerGenerator).GetProperty("Items", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
		if(pInfo == null) return null;
		var items = pInfo.GetValue(root, null) as System.Collections.Generic.IEnumerable<object> ?? Enumerable.Empty<object>();

		foreach(var obj in items)
		{
			treeViewItem = root.ContainerFromItem(obj) as TreeViewItem;
			if(treeViewItem == null) continue;
			var tvi = ContainerFromItemRecursive(treeViewItem.ItemContainerGenerator, item);
			if(tvi != null)  return tvi;
		}

		return null;
	}
}
