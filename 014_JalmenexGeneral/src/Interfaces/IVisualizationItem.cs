/*
 * A visualization item identified by name and a unique Guid.
 */
using System;

namespace Jalmenex.General.Interfaces
{
    public interface IVisualizationItem
    {
        string Name { get; }

        Guid UniqueId { get; }
    }
}
