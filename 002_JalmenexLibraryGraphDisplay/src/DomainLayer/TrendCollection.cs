using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

/// <summary>
/// The trends of a real-time graph.
/// </summary>
[Serializable]
internal sealed class TrendCollection : ITrendGroup
{
    private readonly List<Trend> _trends;

    internal TrendCollection(params Trend[] trends)
    {
        _trends = trends.ToList();
    }

    public IEnumerable<Trend> Trends => _trends;

    public bool IsNotEmpty()
    {
        return _trends.Any();
    }

    /// <summary>
    /// The trends that are bound to a variable.
    /// </summary>
    public IEnumerable<ITrend> GetNotEmptyTrends()
    {
        return _trends.Where(trend => !trend.Variable.IsEmpty);
    }
}
