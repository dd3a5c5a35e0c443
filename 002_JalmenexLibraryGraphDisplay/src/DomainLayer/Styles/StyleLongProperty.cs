namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Represents a style property for long values.
/// </summary>
public sealed class StyleLongProperty : StyleProperty
{
    /// <summary>
    /// Initializes a new instance of the <see cref="StyleLongProperty"/> class.
    /// </summary>
    /// <param name="name">Name of the property to be used for value search.</param>
    /// <param name="value">Long value of the style property.</param>
    /// <param name="isApplied">Indicates whether this style property 
    /// should be used when applying the style.</param>
    public StyleLongProperty(string name, long value, bool isApplied = true)
        : base(name, isApplied)
    {
        // Any long is accepted. Counts and sizes such as CellWidth 80 are not range-checked here.
        LongValue = value;
    }
    
    /// <summary>
    /// Gets long value this style property.
    /// </summary>
    public long LongValue { get; }
    
    /// <inheritdoc />
    public override object Value => LongValue;

    /// <inheritdoc />
    public override StyleProperty Clone() 
        => new StyleLongProperty(Name, LongValue, IsApplied);
}
