/*
 * Holds an ordered list of dynamic colors, where each color is bound to a variable value, for the
 * graphic interfaces layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
public sealed class ColorGroup : IColorGroup
{
    private readonly List<DynamicColor> _items;

    /// <summary>
    /// The parameterless form starts with one default color, so it is not empty.
    /// </summary>
    public ColorGroup()
        : this(new[] { DynamicColor.AsDefault() })
    { }

    public ColorGroup(IEnumerable<DynamicColor>? items)
    {
        // A null sequence yields an empty group rather than an exception.
        _items = new List<DynamicColor>(items ?? Enumerable.Empty<DynamicColor>());
    }

    public IEnumerable<DynamicColor> DynamicColors => _items;
    public IEnumerable<IDynamicColor> Colors => DynamicColors;
    public int Count => _items.Count;

    /// <summary>
    /// Throws ArgumentOutOfRangeException when the index is outside 0 to Count - 1.
    /// </summary>
    public DynamicColor this[int index] => _items[index];

    public bool IsNotEmpty()
    {
        return _items.Any();
    }
}
