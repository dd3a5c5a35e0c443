/*
 * A last-in, first-out stack kept in a List, with the top at the end. Pushing beyond maxSize
 * discards the oldest items from the front. Pop and Peek return default(T) on an empty stack
 * instead of throwing.
 */
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Classes.HistoryManager
{
    public sealed class StackLimit<T>
    {
        private List<T> list;
        private int maxSize;

        public int Count => list.Count;

        public StackLimit(int maxSize)
        {
            list = new List<T>();
            this.maxSize = maxSize;
        }

        public void Push(T obj)
        {
            list.Add(obj);

            //check for stack overflow
            while (list.Count > maxSize)
            {
                list.RemoveAt(0);
            }
        }

        public T Pop()
        {
            int index = list.Count - 1;
            if (index < 0)
                return default(T);
            T obj = list[index];
            list.RemoveAt(index);
            return obj;
        }

        public T Peek()
        {
            int index = list.Count - 1;
            if (index < 0)
                return default(T);
            return list[index];
        }

        public void Clear()
        {
            list.Clear();
        }
    }
}
