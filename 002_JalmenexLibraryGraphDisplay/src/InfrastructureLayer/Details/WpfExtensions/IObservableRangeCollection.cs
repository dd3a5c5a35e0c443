/*
 * Extends IList with batch add, remove and replace operations and a CollectionChanged event. By
 * default, AddRange raises an Add notification while RemoveRange raises Reset. ReplaceRange takes
 * no notification mode at all, so callers cannot choose how it is reported.
 */
using System.Collections;
using System.Collections.Specialized;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions
{
    /// <summary>
    /// Observable collection that supports batch operations.
    /// </summary>
    public interface IObservableRangeCollection : IList
    {
        void AddRange(IEnumerable collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add);

        void RemoveRange(IEnumerable collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Reset);

        void ReplaceRange(IEnumerable collection);

        event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
