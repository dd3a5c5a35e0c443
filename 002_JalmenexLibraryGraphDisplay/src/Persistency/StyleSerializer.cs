/*
 * Converts visualization styles to and from their persistence form. SerializeStyles reads the user
 * styles from the repository and flattens each one, together with its control styles and typed
 * properties, into persistence objects. InitializeStyles does the reverse and adds each rebuilt
 * style to the repository. When rebuilding, the style provider's fresh set of control styles acts
 * as a template. Saved values are copied onto that template only where both the control type and
 * the property name and kind match. Anything that does not match keeps its template value and is
 * marked not applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Persistency;

internal sealed class StyleSerializer : IStyleSerializer
{
    private readonly IStyleRepository _styleRepository;
    private readonly IStyleProvider _styleProvider;

    public StyleSerializer(IStyleRepository styleRepository, IStyleProvider styleProvider)
    {
        _styleRepository = styleRepository ?? throw new ArgumentNullException(nameof(styleRepository));
        _styleProvider = styleProvider ?? throw new ArgumentNullException(nameof(styleProvider));
    }

    public IEnumerable<PersistenceStyle> SerializeStyles()
    {
        var userStyles = _styleRepository.LoadUserStyles();

        // ToArray evaluates the projection straight away, so the caller gets a fixed snapshot of
        // the repository's user styles.
        return userStyles.Select(ToPersistenceStyle).ToArray();
    }

    public void InitializeStyles(IEnumerable<PersistenceStyle> styles)
    {
        if (styles is null)
        {
            throw new ArgumentNullException(nameof(styles));
        }

        foreach (var persistenceStyle in styles)
        {
            var style = ToVisualizationStyle(persistenceStyle);
            // Null entries in the input yield null from ToVisualizationStyle and are skipped, not
            // added.
            if (style is not null)
            {
                _styleRepository.AddStyle(style);
            }
        }
    }

    private static PersistenceStyle ToPersistenceStyle(VisualizationStyle style)
    {
        if (style is null)
        {
            throw new ArgumentNullException(nameof(style));
        }

        return new PersistenceStyle
        {
            UniqueId = style.UniqueId,
            ModificationLabel = style.ModificationLabel,
            CreationDateTime = style.CreationDateTime,
            ModificationDateTime = style.ModificationDateTime,
            BackgroundColor = style.Parameters.BackgroundColor,
            Name = style.Parameters.Name,
            Author = style.Parameters.Author,
            GroupName = style.Parameters.GroupName,
            Description = style.Parameters.Description,
            ControlStyles = style.ControlStyles.Select(ToPersistenceControlStyle).ToArray()
        };
    }

    private static PersistenceControlStyle ToPersistenceControlStyle(ControlStyle controlStyle)
    {
        return new PersistenceControlStyle
        {
            ControlType = controlStyle.ControlType,
            IsApplied = controlStyle.IsApplied,
            Properties = controlStyle.GetProperties().Select(ToPersistenceStyleProperty).Where(item => item is not null).ToArray()
        };
    }

    private static PersistenceStyleProperty? ToPersistenceStyleProperty(StyleProperty property)
    {
        // Each supported property kind has its own persistence type, so the concrete kind can be
        // recovered when loading. Enums are stored as their int value plus the enum type's full
        // name.
        return property switch
        {
            StyleBooleanProperty booleanProperty => new PersistenceStyleBooleanProperty
            {
                Name = property.Name,
                Value = (bool)booleanProperty.Value,
                IsApplied = property.IsApplied
            },
            StyleColorProperty colorProperty => new PersistenceStyleColorProperty
            {
                Name = property.Name,
                Value = colorProperty.Color,
                IsApplied = property.IsApplied
            },
            StyleLongProperty longProperty => new PersistenceStyleLongProperty
            {
                Name = property.Name,
                Value = longProperty.LongValue,
                IsApplied = property.IsApplied
            },
            StyleEnumProperty enumProperty => new PersistenceStyleEnumProperty
            {
                Name = property.Name,
                Value = (int)enumProperty.Value,
                EnumType = enumProperty.EnumType.FullName!,
                IsApplied = property.IsApplied
            },
            _ => null
        };
    }

    private VisualizationStyle? ToVisualizationStyle(PersistenceStyle? style)
    {
        if (style is null)
        {
            return null;
        }

        // Only fields that are stored are passed on. An empty or missing name becomes
        // Resources.Style, and null author, group and description become empty strings.
        return VisualizationStyle.FromSnapshot(new VisualizationStyleSnapshot(
            new StyleParameters
            {
                BackgroundColor = style.BackgroundColor,
                Name = string.IsNullOrEmpty(style.Name) ? Resources.Style : style.Name,
                Author = style.Author ?? string.Empty,
                GroupName = style.GroupName ?? string.Empty,
                Description = style.Description ?? string.Empty
            },
            CreateControlStyles(_styleProvider.CreateControlStyles(), style.ControlStyles),
            style.UniqueId,
            style.ModificationLabel,
            false,
            style.CreationDateTime,
            style.ModificationDateTime));
    }

    private static IReadOnlyCollection<ControlStyle> CreateControlStyles(IReadOnlyCollection<ControlStyle> template,
        IEnumerable<PersistenceControlStyle?>? saved)
    {
        var controlStyles = new List<ControlStyle>();
        foreach (var templateControlStyle in template)
        {
            // If several saved entries share a control type, FirstOrDefault uses the first one. A
            // control type with no saved entry gets IsApplied false.
            var savedControl = saved?.FirstOrDefault(item =>
                item is not null && item.ControlType == templateControlStyle.ControlType);
            var properties = CreateProperties(templateControlStyle.GetProperties(), savedControl?.Properties);
            controlStyles.Add(new ControlStyle(templateControlStyle.ControlType, properties, savedControl?.IsApplied ?? false));
        }

        return controlStyles;
    }

    private static IReadOnlyCollection<StyleProperty> CreateProperties(IEnumerable<StyleProperty> template,
        IEnumerable<PersistenceStyleProperty?>? saved)
    {
        var properties = new List<StyleProperty>();
        foreach (var templateProperty in template)
        {
            var savedProperty = saved?.FirstOrDefault(item => item is not null && item.Name == templateProperty.Name);
            var restored = savedProperty is null ? null : ToStyleProperty(savedProperty);
            // A restored property replaces the template only if it has the same concrete type. For
            // example, if "Color1" was saved as a long but the template defines it as a color
            // property, the template color is kept and marked not applied. Properties that are
            // missing or cannot be restored fall back the same way.
            properties.Add(restored is not null && restored.GetType() == templateProperty.GetType()
                ? restored
                : CreateUnapplied(templateProperty));
        }

        return properties;
    }

    /// <summary>
    /// Copies the template's name and value with IsApplied set to false. A property of any other
    /// kind is returned as it is, including its own IsApplied.
    /// </summary>
    private static StyleProperty CreateUnapplied(StyleProperty property) => property switch
    {
        StyleBooleanProperty boolean => new StyleBooleanProperty(boolean.Name, (bool)boolean.Value, false),
        StyleColorProperty color => new StyleColorProperty(color.Name, color.Color, false),
        StyleLongProperty longValue => new StyleLongProperty(longValue.Name, longValue.LongValue, false),
        StyleEnumProperty enumProperty => StyleEnumProperty.Create(enumProperty.Name, enumProperty.Value,
            enumProperty.EnumType, false),
        _ => property
    };

    private static StyleProperty? ToStyleProperty(PersistenceStyleProperty? property)
    {
        // A property with no name can never match a template name, so it is treated as
        // unrestorable.
        if (property is null || string.IsNullOrEmpty(property.Name))
        {
            return null;
        }

        var name = property.Name;

        return property switch
        {
            PersistenceStyleBooleanProperty boolean => new StyleBooleanProperty(name, boolean.Value, boolean.IsApplied),
            PersistenceStyleColorProperty color => new StyleColorProperty(name, color.Value, color.IsApplied),
            PersistenceStyleLongProperty longValue => new StyleLongProperty(name, longValue.Value, longValue.IsApplied),
            PersistenceStyleEnumProperty enumProperty => TryResolveEnumType(enumProperty.EnumType) is { } enumType
                ? StyleEnumProperty.Create(name, Enum.ToObject(enumType, enumProperty.Value), enumType,
                    enumProperty.IsApplied)
                : null,
            _ => null
        };
    }

    private static Type? TryResolveEnumType(string enumType)
    {
        // An empty type name gives null, which CreateProperties then treats like an unrestorable
        // property.
        if (string.IsNullOrEmpty(enumType))
        {
            return null;
        }

        // Type.GetType with a name that has no assembly only searches the calling assembly and the
        // core library. The second attempt qualifies the name with the Jalmenex.GraphicInterfaces
        // assembly.
        return Type.GetType(enumType) ?? Type.GetType($"{enumType}, {nameof(Jalmenex)}.{nameof(GraphicInterfaces)}");
    }
}
