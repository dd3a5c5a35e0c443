/*
 * BindingList that adds sorting by a property and filtering, while keeping a master list
 * (_originalList) of all items. OnListChanged copies additions and removals made through the list
 * into the master, and Filter rebuilds the visible items from the master. Sorting and filtering
 * announce their changes through RaiseViewReset, which sets keepOriginals so that Reset leaves the
 * master intact. Any other Reset, such as Clear, empties the master. OriginalListChanging
 * subscribers can cancel a notification, and then neither bound views nor the master see it.
 */
using Nevron.Dom;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces
{
    public class SourceList<T> : BindingList<T>
    {
        private bool isSorted;
        private ListSortDirection sortDirection;
        private PropertyDescriptor sortProperty;
        public event Action<object, ActionEventArgs<ListChangedEventArgs>> OriginalListChanging;
        /// <summary>
        /// Raised with the item before it is removed, while it is still in the list.
        /// </summary>
        internal event Action<object, T> ItemRemoving;
        private readonly List<T> _originalList;
        private bool keepOriginals;
        /// <summary>
        /// RemoveItem records the item here because the ItemDeleted notice carries only its old
        /// index.
        /// </summary>
        private T removingItem;
        protected override bool IsSortedCore
        {
            get { return isSorted; }
        }
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }
        protected override ListSortDirection SortDirectionCore
        {
            get { return sortDirection; }
        }
        protected override PropertyDescriptor SortPropertyCore
        {
            get { return sortProperty; }
        }
        public SourceList()
        {
            _originalList = new List<T>();
        }
        public SourceList(IEnumerable<T> collection)
            : base(new List<T>(collection))
        {
            // The master starts with the same items as the visible list, but as a separate list.
            _originalList = new List<T>(this);
        }
        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            // Reads the key through T's public property of the same name using reflection and
            // compares with object.Equals. Returns the first matching index, or -1.
            var info = typeof(T).GetProperty(prop.Name);
            int index = 0;
            foreach (var item in this.Items)
            {
                if (object.Equals(key, info.GetValue(item, null)))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
        protected override void RemoveSortCore()
        {
            // Clears only the stored sort settings; the current order of items stays as it is.
            sortDirection = ListSortDirection.Ascending;
            sortProperty = null;
        }
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            sortProperty = prop;
            sortDirection = direction;
            // A null property is stored but nothing is sorted.
            if (sortProperty == null)
            {
                return;
            }
            // Both constructors give a List<T> as backing storage, so sorting happens in place.
            if (!(this.Items is List<T> itemsList))
            {
                return;
            }
            // List.Sort is unstable, so items with equal keys may change order. A Reset is
            // raised afterwards that keeps _originalList.
            itemsList.Sort(Compare);
            isSorted = true;
            RaiseViewReset();
        }
        protected override void RemoveItem(int index)
        {
            ItemRemoving?.Invoke(this, this.Items[index]);
            removingItem = this.Items[index];
            base.RemoveItem(index);
        }
        private int Compare(T x, T y)
        {
            // A default-valued item, for example a null reference, is treated as having a null
            // value.
            var xVal = object.Equals(x, default(T)) ? null : sortProperty.GetValue(x);
            var yVal = object.Equals(y, default(T)) ? null : sortProperty.GetValue(y);
            // Example, ascending: x value null, y value 5. xComparable is null, so the result is
            // -1 and nulls sort first; descending flips this to 1, so nulls sort last.
            if (yVal == null && xVal == null)
            {
                return 0;
            }
            int result;
            var xComparable = xVal as IComparable;
            var yComparable = yVal as IComparable;
            if (xComparable == null)
            {
                result = -1;
            }
            else if (yComparable == null)
            {
                result = 1;
            }
            else
            {
                result = xComparable.CompareTo(yComparable);
            }
            if (sortDirection == ListSortDirection.Descending)
            {
                result = -result;
            }
            return result;
        }
        public void Filter(Func<T, bool> filter)
        {
            // Events are off while rebuilding, so ClearItems neither notifies bound views nor
            // empties the master, and bound views get a single Reset at the end.
            this.RaiseListChangedEvents = false;
            this.ClearItems();
            if (filter == null)
            {
                // A null filter brings back every master item.
                ResetList();
            }
            else
            {
                // Adding straight to Items skips InsertItem, so no ItemAdded is raised and the
                // master gets no duplicates. Filtered items follow master order, not the current
                // sort.
                foreach (var item in _originalList.Where(filter))
                {
                    Items.Add(item);
                }
            }
            this.RaiseListChangedEvents = true;
            RaiseViewReset();
        }
        private void RaiseViewReset()
        {
            // keepOriginals tells OnListChanged that this Reset must not clear the master.
            keepOriginals = true;
            try
            {
                ResetBindings();
            }
            finally
            {
                keepOriginals = false;
            }
        }
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            if (OriginalListChanging != null)
            {
                var oe = new ActionEventArgs<ListChangedEventArgs>(e);
                OriginalListChanging(this, oe);
                if (oe.Canceled)
                {
                    return;
                }
            }
            base.OnListChanged(e);
            // Mirrors changes made through the list into _originalList. A Reset not raised by
            // sorting or filtering empties it.
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    {
                        if (!keepOriginals)
                        {
                            _originalList.Clear();
                        }
                        break;
                    }
                case ListChangedType.ItemAdded:
                    {
                        // NewIndex points to the new item in the visible list. An item added while
                        // a filter is active still goes into the master, even if it fails the
                        // filter.
                        _originalList.Add(this[e.NewIndex]);
                        break;
                    }
                case ListChangedType.ItemDeleted:
                    {
                        // List.Remove drops the first equal item in the master.
                        _originalList.Remove(removingItem);
                        break;
                    }
            }
        }
        private void ResetList()
        {
            foreach (var item in _originalList)
            {
                Items.Add(item);
            }
            if (isSorted)
            {
                // The master keeps add order, so the stored sort is applied again after refilling.
                ApplySortCore(sortProperty, this.SortDirectionCore);
            }
        }
        public IEnumerable<T> GetOriginalItems()
        {
            // Returns the master list itself, not a copy, so callers see later changes.
            return _originalList;
        }
    }
}
