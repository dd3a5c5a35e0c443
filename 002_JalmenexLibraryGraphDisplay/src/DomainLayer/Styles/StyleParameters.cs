using System;
using System.Collections.Generic;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Represents the style parameters (the value object).
/// </summary>
public sealed class StyleParameters : ValueObject<StyleParameters>
{
    /// <summary>
    /// Creates a new instance of this parameter with another name.
    /// Throws exception if the new name is not valid.
    /// </summary>
    /// <param name="name">New name of style parameters.</param>
    /// <returns>Copy of this style parameters with new name.</returns>
    public StyleParameters CloneWithNewName(string name)
    {
        // Only null is rejected, so an empty name still produces a copy.
        if (name == null)
        {
            throw new ArgumentNullException(nameof(name));
        }
        
        // Every property except Name is copied. A property added later must be added both here and
        // in GetEqualityAttributes.
        return new StyleParameters
        {
            Name = name, 
            Author = Author,
            GroupName = GroupName,
            Description = Description, 
            BackgroundColor = BackgroundColor
        };
    }
    
    /// <inheritdoc />
    protected override IEnumerable<object> GetEqualityAttributes()
    {
        // Equality covers all five properties, so styles with equal names but different authors
        // are not equal.
        yield return BackgroundColor;
        yield return Name;
        yield return Author;
        yield return GroupName;
        yield return Description;
    }

    /// <summary>
    /// Gets or sets the color of the background of the visualization schema 
    /// in the 0xAARRGGBB format.
    /// </summary>
    public long BackgroundColor { get; init; } = 0xFF_FF_FF_FF;

    /// <summary>
    /// Gets or sets the name of the visualization style.
    /// </summary>
    public string Name { get; init; } = Resources.Style;

    /// <summary>
    /// Gets or sets the name of the author of the visualization style.
    /// </summary>
    public string Author { get; init; } = string.Empty;

    /// <summary>
    /// Gets or sets the name of the group of the visualization style.
    /// </summary>
    public string GroupName { get; init; } = string.Empty;

    /// <summary>
    /// Gets or sets the visualization style description.
    /// </summary>
    public string Description { get; init; } = string.Empty;
}
