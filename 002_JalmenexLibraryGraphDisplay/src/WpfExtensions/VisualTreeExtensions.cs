using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.WpfExtensions
{
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Depth-first: each child is tested, then its whole subtree, before the next sibling.
        /// Returns the first match, or null when none exists.
        /// </summary>
        public static T GetVisualChild<T>(this DependencyObject parent) where T : Visual
        {
            T child = null;

            var numVisuals = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < numVisuals; i++)
            {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);

                child = v as T;

                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }

                if (child != null)
                {
                    break;
                }
            }

            return child;
        }

        /// <summary>
        /// Returns the nearest ancestor of type T, never the child itself. Returns null once the
        /// top of the visual tree is reached without a match.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject child)
            where T : DependencyObject
        {
            //get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            //we've reached the end of the tree
            if (parentObject == null) return null;

            //check if the parent matches the type we're looking for
            if (parentObject is T parent)
            {
                return parent;
            }
            else
            {
                //use recursion to proceed with next level
                return FindVisualParent<T>(parentObject);
            }
        }
    }
}
