using System;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Represents the meta-information of visualization's style.
/// </summary>
public sealed class VisualizationStyleMetaData : ComponentMetaDataBase
{
    /// <summary>
    /// Creates the instance of <see cref="VisualizationStyleMetaData"/>.
    /// </summary>
    /// <param name="style">Style for which the meta-data should be created.</param>
    /// <param name="image">Image of the visualization's style.</param>
    /// <returns>New instance of <see cref="VisualizationStyleMetaData"/>.</returns>
    /// <exception cref="ArgumentNullException">
    /// Thrown when the <paramref name="style"/> is a null-reference.
    /// </exception>
    public static VisualizationStyleMetaData CreateFrom(VisualizationStyle style, System.Drawing.Image image = null)
    {
        // The image is optional and may stay null. Only the style is required.
        if (style == null)
        {
            throw new ArgumentNullException(nameof(style));
        }
        
        var visualizationStyleParameters = style.Parameters;
        // The ids and timestamps are read once. After the style is updated, this metadata keeps
        // the old ModificationLabel and must be created again to match.
        return new VisualizationStyleMetaData
        {
            Image = image,
            Name = visualizationStyleParameters.Name,
            UniqueId = style.UniqueId,
            ModificationId = style.ModificationLabel,
            GroupName = visualizationStyleParameters.GroupName,
            Author = visualizationStyleParameters.Author,
            Description = visualizationStyleParameters.Description,
            CreationDateTime = style.CreationDateTime,
            ModificationDateTime = style.ModificationDateTime,
        };
    }

    /// <inheritdoc />
    public override ComponentTypesEnum Type => ComponentTypesEnum.VisualizationStyleType;

    /// <inheritdoc />
    public override ComponentUniquenessAttribute UniquenessAttribute
        => new VisualizationStyleUniquenessAttribute(UniqueId, ModificationId);
}
