/*
 * Builds an OrderedDictionary from a sequence, with keys, and optionally values, chosen by
 * delegates.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.General.DataStructures
{
    public static class OrderedDictionaryExtensions
    {
        public static OrderedDictionary<TKey, TValue> ToOrderedDictionary<TKey, TValue,TSource>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TValue> elementSelector)
        {
            var orderedDictionary = new OrderedDictionary<TKey, TValue>();
            
            // Items are added in enumeration order, so the dictionary's order follows the source
            // order.
            foreach (TSource item in source)
            {
                orderedDictionary.Add(keySelector(item), elementSelector(item));
            }

            return orderedDictionary;
        }
        /// <summary>
        /// The whole source item becomes the value, and only the key is projected.
        /// </summary>
        public static OrderedDictionary<TKey, TSource> ToOrderedDictionary<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var orderedDictionary = new OrderedDictionary<TKey, TSource>();
            
            foreach (TSource item in source)
            {
                orderedDictionary.Add(keySelector(item), item);
            }

            return orderedDictionary;
        }        
    }
}
