using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

/// <summary>
/// The elements of a menu control.
/// </summary>
[Serializable]
internal sealed class MenuElementsCollection : IMenuStringGroup
{
    private readonly List<MenuControlElement> _elements;

    internal MenuElementsCollection(params MenuControlElement[] elements)
    {
        // ToList copies the array, so later changes to the caller's array do not reach the
        // collection; an explicit null throws ArgumentNullException.
        _elements = elements.ToList();
    }

    public IEnumerable<MenuControlElement> Elements => _elements;

    /// <summary>
    /// The same list as Elements, seen through the interface.
    /// </summary>
    public IEnumerable<IMenuElement> MenuElements => _elements;

    public bool IsNotEmpty()
    {
        return _elements.Any();
    }
}
