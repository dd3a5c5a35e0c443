using System;
using System.Collections.Generic;
using Jalmenex.LibraryGraphDisplay.Classes;


namespace Jalmenex.LibraryGraphDisplay.ControlsProperties
{
    /// <summary>
    /// Property collection for displaying in PropertyGrid.
    /// </summary>
    [Serializable]
    public sealed class PropertyCollection : IList<BasePropertyElement>
    {
        #region Fields

        /// <summary>
        /// Every member delegates to this list, so the collection keeps insertion order and accepts
        /// duplicates and null items. Contains, IndexOf and Remove use the elements' own Equals.
        /// </summary>
        private readonly List<BasePropertyElement> _innerList;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for PropertyCollection.
        /// </summary>
        public PropertyCollection()
        {
            _innerList = new List<BasePropertyElement>();
        }

        /// <summary>
        /// Copy constructor for PropertyCollection.
        /// </summary>
        /// <param name="collection">Property collection.</param>
        public PropertyCollection(IEnumerable<BasePropertyElement> collection)
        {
            // The new list copies the references from collection, so the new collection shares its
            // elements with the source. A null argument makes the List constructor throw
            // ArgumentNullException.
            _innerList = new List<BasePropertyElement>(collection);
        }

        #endregion
        
        #region IList<T> Members

        /// <summary>
        /// Realizes IEnumerable interface.
        /// </summary>
        /// <returns>Type IEnumerator.</returns>
        public IEnumerator<BasePropertyElement> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        /// <summary>
        /// Realizes IEnumerable interface.
        /// </summary>
        /// <returns>Type IEnumerator.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Non-generic enumeration reuses the list enumerator, so changing the collection
            // during either kind of foreach throws InvalidOperationException.
            return GetEnumerator();
        }

        /// <summary>
        /// Adds element to the collection.
        /// </summary>
        /// <param name="item">New collection element.</param>
        public void Add(BasePropertyElement item)
        {
            _innerList.Add(item);
        }

        /// <summary>
        /// Clears collection elements.
        /// </summary>
        public void Clear()
        {
            _innerList.Clear();
        }

        /// <summary>
        /// Returns whether the collection contains an element.
        /// </summary>
        /// <param name="item">Element.</param>
        /// <returns>True: if collection contains an element, false otherwise.</returns>
        public bool Contains(BasePropertyElement item)
        {
            return _innerList.Contains(item);
        }

        /// <summary>
        /// Copies collection's element to the array.
        /// </summary>
        /// <param name="array">Target array.</param>
        /// <param name="arrayIndex">Index in the target array.</param>
        public void CopyTo(BasePropertyElement[] array, int arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Returns the element's index.
        /// </summary>
        /// <param name="item">Collection element.</param>
        /// <returns>Index.</returns>
        public int IndexOf(BasePropertyElement item)
        {
            return _innerList.IndexOf(item);
        }

        /// <summary>
        /// Remove element fromt the collection.
        /// </summary>
        /// <param name="item">Collection element.</param>
        /// <returns>True if removed successfully, false otherwise.</returns>
        public bool Remove(BasePropertyElement item)
        {
            // Only the first matching element is removed; the result is false when nothing
            // matches.
            return _innerList.Remove(item);
        }

        /// <summary>
        /// Inserts an element at the index.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="item">Collection element.</param>
        public void Insert(int index, BasePropertyElement item)
        {
            // index may equal Count to append; anything outside 0..Count throws
            // ArgumentOutOfRangeException.
            _innerList.Insert(index, item);
        }

        /// <summary>
        /// Returns the collection size.
        /// </summary>
        public int Count
        {
            get { return _innerList.Count; }
        }

        /// <summary>
        /// Returns whether the collection is readonly.
        /// </summary>
        public bool IsReadOnly
        {
            // Always false, so Add, Insert, Remove and the indexer setter never refuse a change.
            get { return false; }
        }

        /// <summary>
        /// Removes an element by the index.
        /// </summary>
        /// <param name="index">Index.</param>
        public void RemoveAt(int index)
        {
            // index must lie in 0..Count-1, otherwise ArgumentOutOfRangeException is thrown; the
            // indexer below follows the same rule.
            _innerList.RemoveAt(index);
        }

        /// <summary>
        /// Returns an element by the index.
        /// </summary>
        /// <param name="index">Index.</param>
        public BasePropertyElement this[int index]
        {
            get { return _innerList[index]; }
            set { _innerList[index] = value; }
        }

        #endregion
    }
}
