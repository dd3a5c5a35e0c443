/*
 * Restores keyboard focus to a DataGrid's selected row after a selection change that only removed
 * items. The handler posts InvokeFocus to the dispatcher at Input priority. InvokeFocus focuses
 * the grid, gives it keyboard focus, then focuses the selected row's container when one has been
 * generated.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors
{
    // Add a behavior that re-focuses the DataGrid on the selected element
    internal class DataGridMaintainFocusBehavior : Behavior<DataGrid>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectionChanged += OnSelectionChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.SelectionChanged -= OnSelectionChanged;
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IList? removedItems = e.RemovedItems;
            // Changes that add items, or that remove none, are ignored; for example, deselecting
            // one of two selected rows passes, while picking a new row does not.
            if (removedItems is not { Count: > 0 } || e.AddedItems.Count != 0)
                return;

            AssociatedObject.Dispatcher.BeginInvoke(new Action(InvokeFocus), System.Windows.Threading.DispatcherPriority.Input);
        }

        private void InvokeFocus()
        {
            if (!AssociatedObject.IsLoaded || AssociatedObject.SelectedItem == null)
                return;
            
            AssociatedObject.Focus();
            Keyboard.Focus(AssociatedObject);

            // If the element is hidden, the element generation does not work
            if (AssociatedObject.ItemContainerGenerator.ContainerFromItem(AssociatedObject.SelectedItem) is DataGridRow row)
                row.Focus();
        }
    }
}
