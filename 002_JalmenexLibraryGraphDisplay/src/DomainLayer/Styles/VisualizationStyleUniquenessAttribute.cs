using System;
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Represents the uniqueness attribute of the visualization's style.
/// </summary>
public sealed class VisualizationStyleUniquenessAttribute : ComponentUniquenessAttribute
{
    /// <summary>
    /// Initializes a new instance of the <see cref="VisualizationStyleUniquenessAttribute"/> class.
    /// </summary>
    /// <param name="uniqueId">Unique identifier of the style.</param>
    /// <param name="modificationId">Identifier of the version of the current style entry.</param>
    public VisualizationStyleUniquenessAttribute(Guid uniqueId, Guid modificationId)
    {
        UniqueId = uniqueId;
        ModificationId = modificationId;
    }

    /// <summary>
    /// Gets unique identifier of the current style.
    /// </summary>
    public Guid UniqueId { get; }
    
    /// <summary>
    /// Gets the identifier of the version of the current style entry.
    /// </summary>
    public Guid ModificationId { get; }

    /// <inheritdoc />
    protected override IEnumerable<object> GetEqualityAttributes()
    {
        // Two versions of one style differ by ModificationId. Two system styles that have never
        // been updated both carry Guid.Empty twice and compare equal.
        yield return ComponentType;
        yield return UniqueId;
        yield return ModificationId;
    }

    /// <inheritdoc />
    protected override ComponentTypesEnum ComponentType => ComponentTypesEnum.VisualizationStyleType;
}
