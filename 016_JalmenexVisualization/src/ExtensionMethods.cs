/*
 * Extension helpers that flatten a tree of node descriptions depth-first, remove matching items
 * from a BindingList, read optional serialized values with a fallback, and fetch non-public
 * instance field handles.
 */
namespace Jalmenex.Visualization;

using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections.Generic;

using Domain;
using Jalmenex.General.Interfaces;

static class ExtensionMethods
{
    public static IEnumerable<ITreeNodeDescription> GetAllTreeNodeDescriptions(this IEnumerable<ITreeNodeDescription> descriptions)
    {
        foreach (ITreeNodeDescription? parent in descriptions)
        {
            // A null entry is skipped together with its whole subtree, and each parent is yielded
            // before its descendants.
            if (parent == null) continue;
            yield return parent;
            foreach (ITreeNodeDescription? child in parent.Children.GetAllTreeNodeDescriptions())
                yield return child;
        }
    }

    public static int RemoveAll<T>(this BindingList<T> bindingList, Func<T, bool> predicate)
    {
        List<T> items = bindingList.ToList();
        List<int> indexes = new();
        for (int i = 0; i < items.Count; i++)
        {
            // FindIndex moves i to the next match and the loop's i++ resumes after it: matches at
            // 1 and 4 in five items give i=0→1, then i=2→4, then i=5 ends the loop.
            i = items.FindIndex(startIndex: i, match: item => predicate(item));

            if (i < 0) break;
            indexes.Add(item: i);
        }
        // Removing from the highest index down keeps the lower recorded indexes valid.
        foreach (var i in indexes.AsEnumerable().Reverse()) bindingList.RemoveAt(index: i);
        return indexes.Count;
    }

    public static TValue? TryGetValue<TValue>(this SerializationInfo info, string propertyName, TValue? defaultValue)
    {
        try
        {
            // A name absent from the info makes GetValue throw SerializationException, which
            // becomes defaultValue.
            return (TValue?)info.GetValue(name: propertyName, type: typeof(TValue));
        }
        catch (SerializationException)
        {
            return defaultValue;
        }
    }

    public static RuntimeFieldHandle GetFieldHandle(this Type type, string fieldName) => (type.GetField(name: fieldName, bindingAttr: BindingFlags.NonPublic | BindingFlags.Instance) ?? throw new InvalidOperationException()).FieldHandle;
}
