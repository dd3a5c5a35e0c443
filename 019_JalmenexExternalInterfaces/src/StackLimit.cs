/*
 * A last-in, first-out stack that holds at most maxSize items. When a push goes past the limit,
 * the oldest items are dropped from the bottom. Pop and Peek return the default value when the
 * stack is empty.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class StackLimit<T>
    {

        private readonly List<T> list;
        private readonly int maxSize;

        public int Count
        {
            get { return list.Count; }
        }

        public StackLimit(int maxSize)
        {
            list = new List<T>();
            this.maxSize = maxSize;
        }

        /// <summary>
        /// With maxSize 3, pushing 1, 2, 3 and 4 leaves 2, 3 and 4, and Pop then returns 4. With
        /// maxSize 0 or less, every push is discarded.
        /// </summary>
        public void Push(T obj)
        {
            list.Add(obj);
            while (list.Count > maxSize)
                list.RemoveAt(0);
        }

        public T Pop()
        {
            var index = list.Count - 1;
            if (index < 0) return default(T);
            var obj = list[index];
            list.RemoveAt(index);
            return obj;
        }

        public T Peek()
        {
            var index = list.Count - 1;
            return index < 0 ? default(T) : list[index];
        }

        public void Clear()
        {
            list.Clear();
        }
    }
}
