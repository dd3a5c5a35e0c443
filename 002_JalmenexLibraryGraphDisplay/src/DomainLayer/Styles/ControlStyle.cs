/*
 * An immutable style for one control type, holding a list of named properties and a flag for
 * whether the style is applied. Equality compares values through the ValueObject base class rather
 * than references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

public sealed class ControlStyle : ValueObject<ControlStyle>
{
    private readonly StyleProperty[] _properties;

    public ControlStyle(
        string controlType,
        IEnumerable<StyleProperty> properties,
        bool isApplied = true)
    {
        ControlType = controlType ?? throw new ArgumentNullException(nameof(controlType));
        // Both arguments are required, and the properties are copied into a new array at
        // construction.
        _properties = (properties ?? throw new ArgumentNullException(nameof(properties))).ToArray();
        IsApplied = isApplied;
    }

    public ControlStyle(string controlType, params StyleProperty[] properties)
        : this(controlType, properties, true)
    {
    }

    /// <summary>
    /// Clones each property as well, so the copy shares no StyleProperty instances with the
    /// original.
    /// </summary>
    public ControlStyle Clone()
    {
        return new ControlStyle(
            ControlType,
            _properties.Select(property => property.Clone()),
            IsApplied);
    }

    public string ControlType { get; }
    public bool IsApplied { get; }

    public IEnumerable<StyleProperty> GetProperties()
    {
        return _properties;
    }

    /// <summary>
    /// Returns the first property whose name matches exactly, case-sensitively. It outputs null and
    /// returns false when there is no match.
    /// </summary>
    public bool TryGetPropertyValue(string propertyName, out object? value)
    {
        foreach (StyleProperty property in _properties)
        {
            if (property.Name == propertyName)
            {
                value = property.Value;
                return true;
            }
        }

        value = null;
        return false;
    }

    /// <summary>
    /// Properties are yielded in stored order, so two styles with the same properties in a
    /// different order are not equal.
    /// </summary>
    protected override IEnumerable<object?> GetEqualityAttributes()
    {
        yield return ControlType;
        yield return IsApplied;

        foreach (StyleProperty property in _properties)
        {
            yield return property.Name;
            yield return property.Value;
            yield return property.IsApplied;
        }
    }
}
