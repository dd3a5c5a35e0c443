/*
 * ListBox behavior that scrolls each newly selected item into view. It subscribes to
 * SelectionChanged on attach and unsubscribes on detach.
 */
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;

internal class ScrollIntoSelectedItemBehavior : Behavior<ListBox>
{
    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.SelectionChanged += ScrollSelectionChanged;
    }

    private void ScrollSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Clearing the selection leaves SelectedItem null, so nothing is scrolled.
        if (sender is not ListBox listBox || listBox.SelectedItem is null)
        {
            return;
        }

        listBox.ScrollIntoView(listBox.SelectedItem);
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        AssociatedObject.SelectionChanged -= ScrollSelectionChanged;
    }
}
