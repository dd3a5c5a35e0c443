namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Represents a style property for boolean values.
/// </summary>
public sealed class StyleBooleanProperty : StyleProperty
{
    /// <summary>
    /// Initializes a new instance of the <see cref="StyleBooleanProperty"/> class.
    /// </summary>
    /// <param name="name">Name of the property to be used for value search.</param>
    /// <param name="value">Boolean value of the style property.</param>
    /// <param name="isApplied">Indicates whether this style property 
    /// should be used when applying the style.</param>
    public StyleBooleanProperty(string name, bool value, bool isApplied = true) 
        : base(name, isApplied)
    {
        // The value is boxed once here. Clone unboxes it, and only a bool can be stored.
        Value = value;
    }

    /// <inheritdoc />
    public override object Value { get; }

    /// <inheritdoc />
    public override StyleProperty Clone() 
        => new StyleBooleanProperty(Name, (bool)Value, IsApplied);
}
