namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Represents a style property for colors.
/// </summary>
public sealed class StyleColorProperty : StyleProperty
{
    /// <summary>
    /// Initializes a new instance of the <see cref="StyleColorProperty"/> class.
    /// </summary>
    /// <param name="name">Name of the property to be used for value search.</param>
    /// <param name="color">Color in the 0xffrrggbb format.</param>
    /// <param name="isApplied">Indicates whether this style property 
    /// should be used when applying the style.</param>
    public StyleColorProperty(string name, long color, bool isApplied = true)
        : base(name, isApplied)
    {
        // Any long is accepted without a range check. FillAlphaRule may later turn a stored color
        // into a value with zero alpha, such as 0x00FF00.
        Color = color;
    }

    /// <summary>
    /// Gets the color of this style property in the 0xffrrggbb format.
    /// </summary>
    public long Color { get; }

    /// <inheritdoc />
    public override object Value => Color;

    /// <inheritdoc />
    public override StyleProperty Clone() 
        => new StyleColorProperty(Name, Color, IsApplied);
}
