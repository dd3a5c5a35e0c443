/*
 * Orders Nevron UI items. Items whose Tag implements IOrderable sort after items whose Tag does
 * not, orderable items sort by Order, and ties or pairs without orderable tags fall back to a
 * culture-aware comparison of Text. One shared instance is exposed through Instance.
 */
using System;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.Visualization.Helper
{
    internal sealed class VisualizationItemsComparer : NLightUIItemComparer
    {
        private static readonly NLightUIItemComparer _instance = new VisualizationItemsComparer();

        private VisualizationItemsComparer()
        {
        }

        public static NLightUIItemComparer Instance
        {
            get
            {
                return _instance;
            }
        }

        public override int Compare(object? o1, object? o2)
        {
            // Arguments that are not NLightUIItem become null and are treated as items without an
            // orderable tag.
            return CompareCore(o1 as NLightUIItem, o2 as NLightUIItem);
        }

        protected override int CompareCore(NLightUIItem? item1, NLightUIItem? item2)
        {
            IOrderable? orderable1 = item1?.Tag as IOrderable; 
            IOrderable? orderable2 = item2?.Tag as IOrderable;

            if ((orderable1 == null) && (orderable2 == null))
            {
                return string.Compare(item1?.Text, item2?.Text, StringComparison.CurrentCulture);
            }
            if ((orderable1 != null) && (orderable2 == null))
            {
                return 1;
            }
            if (orderable1 == null)
            {
                return -1;
            }

            // Order 2 against Order 5 gives -3, placing the first item earlier; equal orders are
            // then compared by text.
            var diff = orderable1.Order - orderable2!.Order;
            if (diff == 0)
            {
                return string.Compare(item1!.Text, item2!.Text, StringComparison.CurrentCulture);
            }
            return diff;
        }
    }
}
