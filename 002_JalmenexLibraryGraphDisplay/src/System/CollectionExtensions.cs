namespace System.Collections.Generic
{
    /// <summary>
    /// The dictionary lookup of newer frameworks that the code calls, on net48.
    /// </summary>
    internal static class CollectionExtensions
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key) =>
            dictionary.TryGetValue(key, out TValue value) ? value : default;
    }
}
