/*
 * Stops the Delete key in a DataGrid from removing every row, so at least one item always remains.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class DataGridLastRowDeletionCancellationBehavior : Behavior<DataGrid>
{
	protected override void OnAttached()
	{
		base.OnAttached();
		
		AssociatedObject.PreviewKeyDown += OnDeleteKeyAbortLastRowDeletion;
	}

	protected override void OnDetaching()
	{
		AssociatedObject.PreviewKeyDown -= OnDeleteKeyAbortLastRowDeletion;
		
		base.OnDetaching();
	}

	private void OnDeleteKeyAbortLastRowDeletion(object sender, KeyEventArgs e)
	{
		if (e.Key != Key.Delete)
			return;

		var itemsSource = AssociatedObject.ItemsSource as ICollection;
		// Counts the distinct items behind the selected cells. When that equals the source count,
		// every row would go, and handling PreviewKeyDown cancels the deletion. Sources that are
		// not an ICollection are never guarded.
		if (itemsSource != null && itemsSource.Count == GetRealSelectedItems().Count())
		{
			e.Handled = true;
		}
	}

	private IEnumerable<object> GetRealSelectedItems()
	{
		return AssociatedObject.SelectedCells
			.Select(c => c.Item)
			.Distinct();
	}
}
