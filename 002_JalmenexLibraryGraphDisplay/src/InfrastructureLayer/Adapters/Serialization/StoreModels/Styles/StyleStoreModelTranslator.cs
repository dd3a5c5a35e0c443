/*
 * Maps visualization styles, their control styles and their typed style properties to and from
 * serializable store models, and encodes style metadata together with a PNG image. A saved style
 * is split into a template model (name, background colour, control styles) and a metadata model
 * (author, group, description, tags, dates, image), and reading combines both. Reading is driven
 * by the caller's template control styles, and saved entries are matched to them by control type
 * and property name. As a result, the output always has the template's shape, with unmatched or
 * mistyped entries replaced by unapplied template defaults.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;

internal static class StyleStoreModelTranslator
{
    public static StyleTemplateStoreModel ToStoreModel(VisualizationStyle style)
    {
        if (style == null) throw new ArgumentNullException(nameof(style));

        StyleParameters parameters = style.Parameters;
        // Only name, ids, background colour and control styles are written here, with
        // ModificationLabel stored as ModificationId; author, group and description are taken from
        // the metadata model when reading.
        return new StyleTemplateStoreModel
        {
            Name = parameters.Name,
            UniqueId = style.UniqueId,
            ModificationId = style.ModificationLabel,
            BackgroundColor = parameters.BackgroundColor,
            ControlStyles = style.ControlStyles.Select(ToStoreModel).ToArray()
        };
    }

    public static VisualizationStyle ToDomain(StyleTemplateStoreModel template, VisualizationStyleMetaDataStoreModel metaData, IReadOnlyCollection<ControlStyle> templateControlStyles)
    {
        if (template == null) throw new ArgumentNullException(nameof(template));
        if (metaData == null) throw new ArgumentNullException(nameof(metaData));
        if (templateControlStyles == null) throw new ArgumentNullException(nameof(templateControlStyles));

        // Name and background colour come from the template, while ids and dates come from the
        // metadata; the dates are the ToBinary values written by the metadata overload, so their
        // DateTimeKind survives the round trip.
        return VisualizationStyle.FromSnapshot(new VisualizationStyleSnapshot(
            new StyleParameters
            {
                Name = template.Name,
                Author = metaData.Author,
                GroupName = metaData.GroupName,
                Description = metaData.Description,
                BackgroundColor = template.BackgroundColor
            },
            CreateControlStyles(templateControlStyles, template.ControlStyles),
            metaData.UniqueId,
            metaData.ModificationId,
            false,
            DateTime.FromBinary(metaData.CreationDateTime),
            DateTime.FromBinary(metaData.ModificationDateTime)));
    }

    public static ControlStyleStoreModel ToStoreModel(ControlStyle controlStyle)
    {
        if (controlStyle == null) throw new ArgumentNullException(nameof(controlStyle));

        return new ControlStyleStoreModel
        {
            ControlType = controlStyle.ControlType,
            IsApplied = controlStyle.IsApplied,
            Properties = controlStyle.GetProperties().Select(ToStoreModel).ToArray()
        };
    }

    public static StylePropertyStoreModel ToStoreModel(StyleProperty property)
    {
        if (property == null) throw new ArgumentNullException(nameof(property));

        return property switch
        {
            StyleBooleanProperty booleanProperty => new StyleBooleanPropertyStoreModel
            {
                Name = property.Name,
                IsApplied = property.IsApplied,
                Value = (bool)booleanProperty.Value
            },
            StyleColorProperty colorProperty => new StyleColorPropertyStoreModel
            {
                Name = property.Name,
                IsApplied = property.IsApplied,
                Value = colorProperty.Color
            },
            StyleLongProperty longProperty => new StyleLongPropertyStoreModel
            {
                Name = property.Name,
                IsApplied = property.IsApplied,
                Value = longProperty.LongValue
            },
            StyleEnumProperty enumProperty => new StyleEnumPropertyStoreModel
            {
                Name = property.Name,
                IsApplied = property.IsApplied,
                EnumType = EnumTypeTranslator.GetDiscriminator(enumProperty.EnumType.FullName!),
                Value = Convert.ToInt32(enumProperty.Value, System.Globalization.CultureInfo.InvariantCulture)
            },
            _ => throw new InvalidOperationException("Unsupported style property type: " + property.GetType().Name)
        };
    }

    public static StyleProperty ToDomain(StylePropertyStoreModel model)
    {
        if (model == null) throw new ArgumentNullException(nameof(model));

        // Inverse of the overload above; an unknown store model subtype throws
        // InvalidOperationException, and CreateProperties does not catch it.
        return model switch
        {
            StyleBooleanPropertyStoreModel booleanProperty => new StyleBooleanProperty(model.Name, booleanProperty.Value, model.IsApplied),
            StyleColorPropertyStoreModel colorProperty => new StyleColorProperty(model.Name, colorProperty.Value, model.IsApplied),
            StyleLongPropertyStoreModel longProperty => new StyleLongProperty(model.Name, longProperty.Value, model.IsApplied),
            StyleEnumPropertyStoreModel enumProperty => CreateEnumProperty(model, enumProperty),
            _ => throw new InvalidOperationException("Unsupported style property type: " + model.GetType().Name)
        };
    }

    public static VisualizationStyleMetaDataStoreModel ToStoreModel(VisualizationStyleMetaData metaData)
    {
        if (metaData == null) throw new ArgumentNullException(nameof(metaData));

        // Dates are stored as DateTime.ToBinary longs and the image as base64 PNG text; a null
        // image throws ArgumentNullException named Image before anything is returned.
        return new VisualizationStyleMetaDataStoreModel
        {
            Name = metaData.Name,
            UniqueId = metaData.UniqueId,
            ModificationId = metaData.ModificationId,
            GroupName = metaData.GroupName,
            Author = metaData.Author,
            Description = metaData.Description,
            Tags = metaData.Tags.ToArray(),
            ModificationDateTime = metaData.ModificationDateTime.ToBinary(),
            CreationDateTime = metaData.CreationDateTime.ToBinary(),
            Image = EncodeImage(metaData.Image ?? throw new ArgumentNullException(nameof(metaData.Image)))
        };
    }

    private static IReadOnlyCollection<ControlStyle> CreateControlStyles(IReadOnlyCollection<ControlStyle> template, IReadOnlyList<ControlStyleStoreModel> saved)
    {
        var styles = new List<ControlStyle>();
        foreach (ControlStyle templateControlStyle in template)
        {
            // Saved styles are looked up by control type, and the first match wins. Saved types
            // missing from the template are dropped, and a template type with no saved entry gets
            // IsApplied false with all properties unapplied. Example: template Button and Label
            // with saved Button and Slider gives Button with saved values, Label with defaults,
            // and no Slider.
            ControlStyleStoreModel? savedControlStyle = saved.FirstOrDefault(item => item.ControlType == templateControlStyle.ControlType);
            styles.Add(new ControlStyle(
                templateControlStyle.ControlType,
                CreateProperties(templateControlStyle.GetProperties(), savedControlStyle?.Properties),
                savedControlStyle?.IsApplied ?? false));
        }

        return styles;
    }

    private static IReadOnlyCollection<StyleProperty> CreateProperties(IEnumerable<StyleProperty> template, IEnumerable<StylePropertyStoreModel>? saved)
    {
        var properties = new List<StyleProperty>();
        foreach (StyleProperty templateProperty in template)
        {
            StylePropertyStoreModel? savedProperty = saved?.FirstOrDefault(item => item.Name == templateProperty.Name);
            StyleProperty? domain = savedProperty == null ? null : ToDomain(savedProperty);
            // A saved property replaces the template one only if it converts to the same runtime
            // type; otherwise the template's value is kept with IsApplied false. Example: a
            // template StyleLongProperty named Width with a saved boolean Width yields the
            // template's long value, unapplied.
            properties.Add(domain != null && domain.GetType() == templateProperty.GetType() ? domain : CreateUnapplied(templateProperty));
        }

        return properties;
    }

    /// <summary>
    /// Copies name and current value with IsApplied false; an unrecognised subtype is returned as
    /// is, keeping its own applied flag.
    /// </summary>
    private static StyleProperty CreateUnapplied(StyleProperty property)
    {
        return property switch
        {
            StyleBooleanProperty boolProperty => new StyleBooleanProperty(boolProperty.Name, (bool)boolProperty.Value, false),
            StyleColorProperty colorProperty => new StyleColorProperty(colorProperty.Name, colorProperty.Color, false),
            StyleLongProperty longProperty => new StyleLongProperty(longProperty.Name, longProperty.LongValue, false),
            StyleEnumProperty enumProperty => StyleEnumProperty.Create(enumProperty.Name, enumProperty.Value, enumProperty.EnumType, false),
            _ => property
        };
    }

    private static StyleEnumProperty CreateEnumProperty(StylePropertyStoreModel model, StyleEnumPropertyStoreModel enumProperty)
    {
        // Resolves the discriminator back to a Type; Enum.ToObject accepts the stored integer even
        // if no member has that value, so 7 for an enum defined only up to 3 yields an enum
        // holding 7.
        Type type = EnumTypeTranslator.GetType(enumProperty.EnumType);
        return StyleEnumProperty.Create(model.Name, Enum.ToObject(type, enumProperty.Value), type, model.IsApplied);
    }

    private static string EncodeImage(System.Drawing.Image image)
    {
        using var stream = new MemoryStream();

        // The image is re-encoded as PNG whatever its original format, so the stored text is
        // always base64 of PNG bytes.
        image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

        return Convert.ToBase64String(stream.ToArray());
    }
}
