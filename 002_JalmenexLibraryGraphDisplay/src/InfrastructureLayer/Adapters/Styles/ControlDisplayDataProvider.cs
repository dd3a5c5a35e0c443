/*
 * Builds lookup tables of display data for control types once, at construction, keyed by each
 * factory's TypeNameElement, and answers queries from them. The factories are grouped by type
 * name. The first factory of each group supplies the name, description, image name and default
 * size. The property display names of every factory in a group that has a property list are
 * merged. Each getter rejects a null control type and falls back to the type name, the property
 * name, an empty string or null when nothing is stored.
 */
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Factories;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using LocalisateResources = Jalmenex.LibraryGraphDisplay.Properties.Resources;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;

internal sealed class ControlDisplayDataProvider : IControlDisplayDataProvider
{
    /// <summary>
    /// Per type name, the display data; lookups are case-sensitive because the default string
    /// comparer is used.
    /// </summary>
    private readonly Dictionary<string, ControlDisplayData> _displayData;
    /// <summary>
    /// Per type name, a map from normalized property name to display text; a type whose factories
    /// all lack a property list gets no entry here.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, string>> _propertyDisplayNames;

    /// <summary>
    /// Throws ArgumentNullException for a null sequence; the sequence is enumerated twice, once for
    /// each table.
    /// </summary>
    public ControlDisplayDataProvider(IEnumerable<VisualElementFactory> elementFactories)
    {
        if (elementFactories == null)
        {
            throw new ArgumentNullException(nameof(elementFactories));
        }

        _displayData = elementFactories
            .GroupBy(factory => factory.TypeNameElement)
            .ToDictionary(
                group => group.Key,
                group =>
                {
                    // Only the first factory of a group counts here; later factories with the same
                    // type name add nothing to the display data.
                    VisualElementFactory factory = group.First();
                    // A missing title falls back to the type name and a missing description to an
                    // empty string, so a null title for "ButtonModel" yields "ButtonModel".
                    return new ControlDisplayData(
                        ResolveDisplayText(factory.LibraryElementTitle, group.Key),
                        ResolveDisplayText(factory.LibraryElementDescription, string.Empty),
                        factory.LibraryControlImageName ?? string.Empty,
                        GetDefaultSize(factory));
                });

        // Factories with a null property list are dropped before grouping; normalized property
        // names must be unique across all factories of one type, or the inner ToDictionary throws
        // ArgumentException and construction fails.
        _propertyDisplayNames = elementFactories
            .Where(factory => factory.FactoryProperties != null)
            .GroupBy(factory => factory.TypeNameElement)
            .ToDictionary(
                group => group.Key,
                group => group
                    .SelectMany(factory => factory.FactoryProperties!)
                    .ToDictionary(
                        property => property.Name.RemoveHiddenSymbols(),
                        property => ResolveDisplayText(property.DisplayName, property.Name)));
    }

    public string GetControlDisplayName(string controlType)
    {
        ValidateControlType(controlType);
        // An unknown type returns the type name itself.
        return _displayData.GetValueOrDefault(controlType)?.ControlDisplayName ?? controlType;
    }

    public string GetControlDescription(string controlType)
    {
        ValidateControlType(controlType);
        return _displayData.GetValueOrDefault(controlType)?.ControlDescription ?? string.Empty;
    }

    public string GetControlImageResourceName(string controlType)
    {
        ValidateControlType(controlType);
        return _displayData.GetValueOrDefault(controlType)?.ImageResourceName ?? string.Empty;
    }

    public string GetPropertyDisplayName(string controlType, string propertyName)
    {
        ValidateControlType(controlType);

        if (propertyName == null)
        {
            throw new ArgumentNullException(nameof(propertyName));
        }

        // The name is normalized like the keys were, but when the type or the property is unknown
        // the caller's unnormalized name is returned.
        return _propertyDisplayNames.GetValueOrDefault(controlType)?.GetValueOrDefault(propertyName.RemoveHiddenSymbols())
               ?? propertyName;
    }

    public Size? GetControlDefaultSize(string controlType)
    {
        ValidateControlType(controlType);
        // Null both for an unknown type and for a known type whose Width or Height default did not
        // parse.
        return _displayData.GetValueOrDefault(controlType)?.DefaultSize;
    }

    private static void ValidateControlType(string controlType)
    {
        if (controlType == null)
        {
            throw new ArgumentNullException(nameof(controlType));
        }
    }

    /// <summary>
    /// Both dimensions are required: a Width default of "120" with no Height property gives null,
    /// not a half-filled size.
    /// </summary>
    private static Size? GetDefaultSize(VisualElementFactory factory)
    {
        double? width = ParseSize(factory, nameof(Size.Width));
        double? height = ParseSize(factory, nameof(Size.Height));

        if (width == null || height == null)
        {
            return null;
        }

        return new Size(width.Value, height.Value);
    }

    /// <summary>
    /// Finds the first property whose normalized name equals propertyName and parses its
    /// DefaultValue; a missing property, a null value or unparseable text yields null. With
    /// NumberStyles.Float, "120.5" gives 120.5, while "120,5" fails because thousands separators
    /// are not allowed.
    /// </summary>
    private static double? ParseSize(VisualElementFactory factory, string propertyName)
    {
        var property = factory.FactoryProperties?.FirstOrDefault(
            property => property.Name?.RemoveHiddenSymbols() == propertyName);
        var defaultValue = property?.DefaultValue;

        // число передается в инвариантном формате
        if (double.TryParse(
                defaultValue,
                NumberStyles.Float,
                CultureInfo.InvariantCulture,
                out var parsedValue))
        {
            return parsedValue;
        }

        return null;
    }

    /// <summary>
    /// A key that is null or empty after normalization returns the fallback; otherwise the key is
    /// looked up in the resources for the current UI culture, and a key with no resource is
    /// returned as the text itself.
    /// </summary>
    private static string ResolveDisplayText(string? resourceKey, string fallback)
    {
        var normalizedKey = resourceKey?.RemoveHiddenSymbols();
        if (string.IsNullOrEmpty(normalizedKey))
        {
            return fallback;
        }

        return LocalisateResources.ResourceManager.GetString(normalizedKey) ?? normalizedKey;
    }

    /// <summary>
    /// An immutable per-type record, built once in the constructor.
    /// </summary>
    private sealed class ControlDisplayData
    {
        public ControlDisplayData(
            string controlDisplayName,
            string controlDescription,
            string imageResourceName,
            Size? defaultSize)
        {
            ControlDisplayName = controlDisplayName;
            ControlDescription = controlDescription;
            ImageResourceName = imageResourceName;
            DefaultSize = defaultSize;
        }

        public string ControlDisplayName { get; }

        public string ControlDescription { get; }

        public string ImageResourceName { get; }

        public Size? DefaultSize { get; }
    }
}
