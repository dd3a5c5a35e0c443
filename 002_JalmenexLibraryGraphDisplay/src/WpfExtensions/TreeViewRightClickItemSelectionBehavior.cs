/*
 * Makes a right mouse press on a tree view select the item under the pointer, the way a left click
 * does. It hooks the tunnelling preview event while attached and unhooks it on detach.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.WpfExtensions
{
    public class TreeViewRightClickItemSelectionBehavior : Behavior<TreeView>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // The preview event tunnels from the tree down, so this handler runs before handlers
            // on the item itself.
            AssociatedObject.PreviewMouseRightButtonDown += OnControlPreviewMouseRightButtonDown;
        }

        private void OnControlPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (treeViewItem != null)
            {
                treeViewItem.IsSelected = true;
                // Marking the event handled stops handlers further along its route that were not
                // registered for handled events. A press outside any item leaves the event
                // untouched.
                e.Handled = true;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Removing the handler stops the behaviour from keeping the tree view alive after
            // detaching.
            AssociatedObject.PreviewMouseRightButtonDown -= OnControlPreviewMouseRightButtonDown;
        }
        
        private static TreeViewItem VisualUpwardSearch(DependencyObject source)
        {
            // The search walks parents from the clicked element until it finds a `TreeViewItem`.
            // It returns null at the root, for example when the press lands on empty space.
            while (source != null && !(source is TreeViewItem))
                source = VisualTreeHelper.GetParent(source);

            return source as TreeViewItem;
        }
    }
}
