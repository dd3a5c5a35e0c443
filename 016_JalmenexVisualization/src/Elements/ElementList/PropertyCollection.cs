/*
 * Wraps a private List of BasePropertyElement behind IList and forwards every member to it, adding
 * no checks, events or copying of its own. Order, duplicates and index handling therefore match
 * List<T>: an out-of-range index throws ArgumentOutOfRangeException, and null items are accepted.
 */
using System;
using System.Collections.Generic;
using Jalmenex.Visualization.Elements.ElementList;

namespace Jalmenex.Visualization.Elements.ElementList
{
	[Serializable]
	public sealed class PropertyCollection : IList<BasePropertyElement>, ICollection<BasePropertyElement>, IEnumerable<BasePropertyElement>, System.Collections.IEnumerable
	{
		private readonly List<BasePropertyElement> _innerList;

		public int Count
		{
			get
			{
				return _innerList.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public BasePropertyElement this[int index]
		{
			get
			{
				return _innerList[index];
			}
			set
			{
				_innerList[index] = value;
			}
		}

		public PropertyCollection()
		{
			_innerList = new List<BasePropertyElement>();
		}

		/// <summary>
		/// Copies the given sequence into a new list, so later changes to the source sequence do
		/// not reach this collection; a null source throws ArgumentNullException from the List
		/// constructor.
		/// </summary>
		public PropertyCollection(IEnumerable<BasePropertyElement> collection)
		{
			_innerList = new List<BasePropertyElement>(collection);
		}

		public IEnumerator<BasePropertyElement> GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(BasePropertyElement item)
		{
			_innerList.Add(item);
		}

		public void Clear()
		{
			_innerList.Clear();
		}

		/// <summary>
		/// Contains, Remove and IndexOf match items through the list's default equality comparison,
		/// and Remove drops only the first match.
		/// </summary>
		public bool Contains(BasePropertyElement item)
		{
			return _innerList.Contains(item);
		}

		public void CopyTo(BasePropertyElement[] array, int arrayIndex)
		{
			_innerList.CopyTo(array, arrayIndex);
		}

		public bool Remove(BasePropertyElement item)
		{
			return _innerList.Remove(item);
		}

		public int IndexOf(BasePropertyElement item)
		{
			return _innerList.IndexOf(item);
		}

		public void Insert(int index, BasePropertyElement item)
		{
			_innerList.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			_innerList.RemoveAt(index);
		}
	}
}
