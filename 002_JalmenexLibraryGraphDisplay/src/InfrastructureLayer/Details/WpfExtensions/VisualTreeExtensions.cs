/*
 * Walks the WPF visual tree. GetVisualChild searches depth-first, testing each child before its
 * subtree, and returns the first descendant of type T. FindVisualParent starts from the parent,
 * not the element itself, and climbs until it finds an ancestor of type T or reaches the root,
 * where it returns null.
 */
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions
{
    public static class VisualTreeExtensions
    {
        public static T? GetVisualChild<T>(this DependencyObject parent) where T : Visual
        {
            T? child = null;

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual) VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = v.GetVisualChild<T>();
                }
                if (child != null)
                {
                    break;
                }
            }

            return child;
        }

        public static T? FindVisualParent<T>(this DependencyObject child) where T : DependencyObject
        {
            var parent = VisualTreeHelper.GetParent(child);

            return parent != null ? parent as T ?? parent.FindVisualParent<T>() : null;
        }
    }
}
