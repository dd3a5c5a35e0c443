/*
 * An ordered group of Parameter objects, exposed through IParameterGroup.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
internal sealed class ParameterCollection : IParameterGroup
{
    #region Constructors

    private readonly List<Parameter> _parameters;

    internal ParameterCollection()
    {
        _parameters = new List<Parameter>();
    }

    /// <summary>
    /// ToList copies the array, so later changes to the caller's array do not reach the collection.
    /// A null array makes ToList throw.
    /// </summary>
    internal ParameterCollection(params Parameter[] parameters)
    {
        _parameters = parameters.ToList();
    }

    #endregion

    public IEnumerable<Parameter> Parameters => _parameters;

    #region Implementation of IGroupValue

    public bool IsNotEmpty()
    {
        return _parameters.Any();
    }

    #endregion

    #region Implementation of IParameterGroup

    /// <summary>
    /// Returns the same list as Parameters, typed for the interface.
    /// </summary>
    public IEnumerable<IParameter> GetParameters()
    {
        return _parameters;
    }

    #endregion
}
