using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions
{
    /// <summary>
    /// Observable collection that adds and removes several items with one notification.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>, IObservableRangeCollection
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Inserts the items at startIndex (at the end when it is negative) and raises one
        /// notification of the given kind.
        /// </summary>
        public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add, int startIndex = -1)
        {
            // Throws InvalidOperationException when it is called from a CollectionChanged handler
            // while more than one handler is attached.
            CheckReentrancy();
            var items = collection.ToList();
            var index = startIndex < 0 ? Count : startIndex;
            for (var i = 0; i < items.Count; i++)
            {
                // Writing to Items directly means the base raises no per-item events. A startIndex
                // beyond Count throws at the first insert.
                Items.Insert(index + i, items[i]);
            }
            // An empty range changes nothing and raises nothing.
            if (items.Count == 0)
            {
                return;
            }
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // The Add event carries every item and the start index; any other mode sends Reset,
            // which carries no items.
            OnCollectionChanged(notificationMode == NotifyCollectionChangedAction.Add
                ? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, items, index)
                : new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Removes the items that are in the collection and raises one notification of the given
        /// kind.
        /// </summary>
        public void RemoveRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Reset)
        {
            CheckReentrancy();
            // Each listed item removes its first occurrence; items not present are left out of the
            // notification. An item listed twice removes two occurrences if there are two.
            var removed = collection.ToList().Where(item => Items.Remove(item)).ToList();
            if (removed.Count == 0)
            {
                return;
            }
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(notificationMode == NotifyCollectionChangedAction.Remove
                ? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed)
                : new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void ReplaceRange(IEnumerable<T> collection)
        {
            CheckReentrancy();
            // Clears before reading collection, so passing this collection itself leaves it empty;
            // callers snapshot first. Reset is raised even when nothing changed.
            Items.Clear();
            foreach (var item in collection)
            {
                Items.Add(item);
            }
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Cast runs inside AddRange's ToList, so an item that is not a T throws before anything is
        /// inserted; items are always appended.
        /// </summary>
        void IObservableRangeCollection.AddRange(IEnumerable collection, NotifyCollectionChangedAction notificationMode) =>
            AddRange(collection.Cast<T>(), notificationMode);

        void IObservableRangeCollection.RemoveRange(IEnumerable collection, NotifyCollectionChangedAction notificationMode) =>
            RemoveRange(collection.Cast<T>(), notificationMode);

        void IObservableRangeCollection.ReplaceRange(IEnumerable collection) => ReplaceRange(collection.Cast<T>());
    }
}
