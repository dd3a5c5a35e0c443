using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Represents snap-shot for <see cref="VisualizationStyle"/> data.
/// </summary>
public sealed class VisualizationStyleSnapshot
{
    /// <summary>
    /// Default constructor. 
    /// </summary>
    /// <param name="generalParameters">General visualization style parameters.</param>
    /// <param name="controlStyles">Collection of control styles.</param>
    /// <param name="uniqueId">Unique identifier of <see cref="VisualizationStyle"/>.</param>
    /// <param name="modificationLabel">Modification identifier of <see cref="VisualizationStyle"/>.</param>
    /// <param name="isSystem">Indicates whether style is system - not removable and renamable.</param>
    /// <param name="creationDateTime">Date and time when style was created.</param>
    /// <param name="modificationDateTime">Date and time when style was modified.</param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when one of the arguments, except <paramref name="uniqueId"/> or
    /// <paramref name="modificationLabel"/>, is a null-reference.
    /// </exception>
    public VisualizationStyleSnapshot(
        StyleParameters generalParameters,
        IEnumerable<ControlStyle> controlStyles,
        Guid uniqueId,
        Guid modificationLabel,
        bool isSystem,
        DateTime creationDateTime,
        DateTime modificationDateTime)
    {
        // Only the reference arguments are checked. The Guids and dates are stored as given.
        GeneralParameters = generalParameters ?? throw new ArgumentNullException(nameof(generalParameters));
        // The sequence is copied here. ControlStyles still exposes the array itself, and
        // FromSnapshot relies on the VisualizationStyle constructor to copy it again.
        ControlStyles = (controlStyles ?? throw new ArgumentNullException(nameof(controlStyles))).ToArray();
        // Guid.Empty is a valid id here, because system styles use it for both the id and the
        // label.
        UniqueId = uniqueId;
        ModificationLabel = modificationLabel;
        IsSystem = isSystem;
        CreationDateTime = creationDateTime;
        ModificationDateTime = modificationDateTime;
    }

    /// <summary>
    /// Gets the parameters of this style independently from the control types.
    /// </summary>
    public StyleParameters GeneralParameters { get; }

    /// <summary>
    /// Gets snap-shot for control styles.
    /// </summary>
    public ControlStyle[] ControlStyles { get; }

    /// <summary>
    /// Gets unique identifier.
    /// </summary>
    public Guid UniqueId { get; }

    /// <summary>
    /// Gets the modification label of the current style.
    /// </summary>
    public Guid ModificationLabel { get; }

    /// <summary>
    /// Gets a value indicating whether this style is a system style.
    /// </summary>
    public bool IsSystem { get; }
    
    /// <summary>
    /// Gets creation date and time of this style.
    /// </summary>
    public DateTime CreationDateTime { get; }

    /// <summary>
    /// Gets last modification date and time of this style.
    /// </summary>
    public DateTime ModificationDateTime { get; }
}
