/*
 * Lets the user reorder a DataGrid's rows by dragging. A press records the start point and the row
 * item under the pointer, and a move past the system drag distance starts a Move drag-and-drop
 * with that item. While dragging, DragOver shows one insertion adorner above or below the hovered
 * row, depending on which half the pointer is in. Drop removes the adorner and moves the item
 * inside ItemsSource when that is an IList. _draggedItem carries the item from press to drop, and
 * the adorner fields let the indicator be replaced or removed.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors
{
    public class DataGridRowDragDropBehavior : Behavior<DataGrid>
    {
        private object? _draggedItem;
        /// <summary>
        /// Taken with GetPosition(null), the same reference OnMouseMove uses, so the two points can
        /// be compared.
        /// </summary>
        private Point _dragStartPoint;
        private AdornerLayer? _adornerLayer;
        private Adorner? _currentAdorner;
        private DataGridRow? _adornerRow;
        private bool _isAdornerAbove;

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseLeftButtonDown += OnMouseLeftButtonDown;
            AssociatedObject.MouseMove += OnMouseMove;
            AssociatedObject.Drop += OnDrop;
            AssociatedObject.DragOver += OnDragOver;
            AssociatedObject.AllowDrop = true;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.PreviewMouseLeftButtonDown -= OnMouseLeftButtonDown;
            AssociatedObject.MouseMove -= OnMouseMove;
            AssociatedObject.Drop -= OnDrop;
            AssociatedObject.DragOver -= OnDragOver;
        }

        private void OnMouseLeftButtonDown(object? sender, MouseButtonEventArgs e)
        {
            _dragStartPoint = e.GetPosition(null);
            _draggedItem = null;
            if (e.OriginalSource is DependencyObject dependencyObject 
                && FindVisualParent<DataGridRow>(dependencyObject) is { } row)
            {
                // A press outside any row leaves _draggedItem null, so no row drag starts from it.
                _draggedItem = row.Item;
            }
        }

        private void OnMouseMove(object? sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || _draggedItem == null)
                return;

            var position = e.GetPosition(null);
            // The drag starts once the pointer moves at least the system minimum on either axis;
            // staying under both keeps it a click.
            if (Math.Abs(position.X - _dragStartPoint.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(position.Y - _dragStartPoint.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            DragDrop.DoDragDrop(AssociatedObject, _draggedItem, DragDropEffects.Move);
        }

        private void OnDragOver(object? sender, DragEventArgs e)
        {
            // Accept the drag, change the cursor
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            var row = FindVisualParent<DataGridRow>(e.OriginalSource as DependencyObject);
            // Over no row, such as empty space or headers, the indicator is hidden while the Move
            // effect stays set.
            if (row == null)
            {
                RemoveDropIndicator();
                return;
            }

            var elementPosition = e.GetPosition(row);
            // Example: for a row 30 units high, a Y of 12 shows the line above and a Y of 20 shows
            // it below.
            var isAbove = elementPosition.Y < row.ActualHeight / 2;

            ShowDropIndicator(row, isAbove);
        }

        private void OnDrop(object? sender, DragEventArgs e)
        {
            RemoveDropIndicator();

            if (_draggedItem == null)
                return;

            // Identify the row
            var row = FindVisualParent<DataGridRow>(e.OriginalSource as DependencyObject);
            if (row == null)
                return;

            var targetItem = row.Item;
            if (_draggedItem == targetItem)
                return;

            // Only an IList ItemsSource can be reordered; for any other source the drop ends
            // without moving anything.
            if (AssociatedObject.ItemsSource is IList items)
            {
                var oldIndex = items.IndexOf(_draggedItem);
                var targetIndex = items.IndexOf(targetItem);

                var elementPosition = e.GetPosition(row); // Mouse position within a String element
                int newIndex = (elementPosition.Y < row.ActualHeight / 2) ? targetIndex : targetIndex + 1;

                // If you drag down, then more changes
                if (newIndex > oldIndex)
                {
                    // Example with A, B, C, D: dragging A (index 0) to the lower half of C gives
                    // 3, reduced to 2 because removing A shifts C to index 1, so the result is B,
                    // C, A, D. Dragging D (index 3) to the upper half of B gives 1, unchanged, so
                    // the result is A, D, B, C. Dropping C on B's lower half gives 2, equal to its
                    // old index, so nothing moves.
                    newIndex--;
                }

                if (oldIndex != newIndex)
                {
                    items.Remove(_draggedItem);
                    items.Insert(newIndex, _draggedItem);

                    // Set focus on the moved element
                    AssociatedObject.SelectedItem = _draggedItem;
                    AssociatedObject.Focus();
                }
            }

            // The early returns above leave _draggedItem set until the next press resets it.
            _draggedItem = null;
        }

        private static T? FindVisualParent<T>(DependencyObject? child) where T : DependencyObject
        {
            while (child != null)
            {
                if (child is T parent)
                    return parent;
                child = VisualTreeHelper.GetParent(child);
            }
            return null;
        }

        private void ShowDropIndicator(DataGridRow row, bool isAbove)
        {
            // If the indicator is already displayed on the same row and in the same position, we do nothing
            if (_adornerRow == row && _isAdornerAbove == isAbove && _currentAdorner != null)
                return;

            // Remove the indicator from the old place
            RemoveDropIndicator();

            // Show a new indicator
            _adornerLayer = AdornerLayer.GetAdornerLayer(row);
            // With no adorner layer nothing is shown, and the fields stay cleared by
            // RemoveDropIndicator.
            if (_adornerLayer == null)
                return;
            
            _currentAdorner = new RowDropInsertionAdorner(row, isAbove);
            _adornerLayer.Add(_currentAdorner);

            _adornerRow = row;
            _isAdornerAbove = isAbove;
        }

        private void RemoveDropIndicator()
        {
            if (_adornerLayer != null && _currentAdorner != null)
            {
                _adornerLayer.Remove(_currentAdorner);
            }
            _currentAdorner = null;
            _adornerLayer = null;
            _adornerRow = null;
        }
    }
}
