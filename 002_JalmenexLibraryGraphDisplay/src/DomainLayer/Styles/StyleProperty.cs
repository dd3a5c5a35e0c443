using System;
using System.Collections;
using System.Collections.Generic;
using Jalmenex.General;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Represents an abstract style parameter (the value object).
/// </summary>
public abstract class StyleProperty : ValueObject<StyleProperty>
{
    /// <summary>
    /// Gets value of this style property.
    /// </summary>
    public abstract object Value { get; }
    
    /// <summary>
    /// Creates a new instance of this style property.
    /// </summary>
    /// <returns>Copy of this style property.</returns>
    public abstract StyleProperty Clone();

    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <param name="name">Name of this style property.</param>
    /// <param name="isApplied">Indicates whether this style property
    /// should be used when applying the style.</param>
    /// <exception cref="ArgumentNullException"></exception>
    protected StyleProperty(string name, bool isApplied = true)
    {
        // An empty name is accepted; only null throws.
        Name = name ?? throw new ArgumentNullException(nameof(name));
        IsApplied = isApplied;
    }
    
    /// <summary>
    /// Gets name of this style property.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets a value indicating whether this style property
    /// should be used when applying the style.
    /// </summary>
    public bool IsApplied { get; }

    /// <inheritdoc />
    protected override IEnumerable<object> GetEqualityAttributes()
    {
        // The runtime type is part of equality. A StyleColorProperty and a StyleLongProperty with
        // the same name and the value 0 both box a long, and only GetType tells them apart.
        yield return GetType();
        yield return Name;
        yield return Value;
        yield return IsApplied;
    }
}
