/*
 * Wraps a list of Parameter objects and exposes it both as concrete parameters and through the
 * IParameterGroup interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
internal sealed class ParameterCollection : IParameterGroup
{
    private readonly List<Parameter> _parameters;

    internal ParameterCollection()
    {
        _parameters = new List<Parameter>();
    }

    internal ParameterCollection(params Parameter[] parameters)
    {
        // Copies the array into a new list, so changing the caller's array later does not affect
        // the collection.
        _parameters = parameters.ToList();
    }

    /// <summary>
    /// Both this property and GetParameters return the internal list itself, not a copy.
    /// </summary>
    public IEnumerable<Parameter> Parameters => _parameters;

    public bool IsNotEmpty()
    {
        return _parameters.Any();
    }

    public IEnumerable<IParameter> GetParameters()
    {
        return _parameters;
    }
}
