using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

/// <summary>
/// Represents a style property for enumeration values.
/// </summary>
public sealed class StyleEnumProperty : StyleProperty
{
    /// <summary>
    /// The constructor is private, so every instance, including every Clone, passes through Create
    /// and its checks.
    /// </summary>
    private StyleEnumProperty(string name, object value, 
                              Type enumType, bool isApplied) 
        : base(name, isApplied)
    {
        EnumType = enumType;
        Value = value;
    }

    /// <summary>
    /// Создает свойство параметров стиля с перечислением.
    /// </summary>
    /// <param name="name">Name of the property.</param>
    /// <param name="value">Value of the style property.</param>
    /// <param name="enumType">A type of the enumeration.</param>
    /// <param name="isApplied">Indicates whether this style property 
    /// should be used when applying the style.</param>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentException"></exception>
    public static StyleEnumProperty Create(string name, object value, 
                                           Type enumType, bool isApplied = true)
    {
        // Only a null value and the type are checked here. Agreement between value and enumType is
        // guaranteed only by the generic overload, through typeof(T).
        if (value == null)
        {
            throw new ArgumentNullException(nameof(value));
        }

        if (enumType == null!)
        {
            throw new ArgumentNullException(nameof(enumType));
        }

        // A non-enum type such as int is rejected with ArgumentException, even when a value is
        // supplied.
        if (!enumType.IsEnum)
        {
            throw new ArgumentException("The type is not an enumeration type", nameof(enumType));
        }

        return new StyleEnumProperty(name, value, enumType, isApplied);
    }
    
    /// <summary>
    /// Создает свойство параметров стиля с перечислением.
    /// </summary>
    /// <param name="name">Name of the property.</param>
    /// <param name="value">Value of the style property.</param>
    /// <param name="isApplied">Indicates whether this style property 
    /// should be used when applying the style.</param>
    /// <typeparam name="T">A type of the enumeration.</typeparam>
    public static StyleEnumProperty Create<T>(string name, T value, bool isApplied = true)
        where T : struct, Enum
        => Create(name, value, typeof(T), isApplied);

    /// <summary>
    /// Gets the enum type of this style property.
    /// </summary>
    public Type EnumType { get; }

    /// <inheritdoc />
    public override object Value { get; }

    /// <inheritdoc />
    public override StyleProperty Clone()
        => Create(Name, Value, EnumType, IsApplied);

    /// <inheritdoc />
    protected override IEnumerable<object> GetEqualityAttributes()
    {
        foreach (var value in base.GetEqualityAttributes())
        {
            yield return value;
        }
        
        // EnumType is compared after the base attributes of type, name, value and applied flag.
        yield return EnumType;
    }
}
