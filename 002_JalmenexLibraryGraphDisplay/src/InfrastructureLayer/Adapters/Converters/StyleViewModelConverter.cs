using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal sealed class StyleViewModelConverter
{
    /// <summary>
    /// Handed to every color property view model and scanned for user groups that reference a
    /// style.
    /// </summary>
    private readonly IVisualizationRoot _visualizationRoot;
    /// <summary>
    /// Supplies display names, descriptions, image resource names and default sizes, all keyed by
    /// the control type string.
    /// </summary>
    private readonly IControlDisplayDataProvider _controlDisplayData;
    /// <summary>
    /// Used only when building long property view models.
    /// </summary>
    private readonly IDialogMessageService _dialogMessageService;

    public StyleViewModelConverter(IVisualizationRoot visualizationRoot,
        IControlDisplayDataProvider controlDisplayData, IDialogMessageService dialogMessageService)
    {
        // Null dependencies are rejected here, so no method below re-checks these fields.
        _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
        _controlDisplayData = controlDisplayData ?? throw new ArgumentNullException(nameof(controlDisplayData));
        _dialogMessageService = dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService));
    }

    public VisualizationStyleViewModel Convert(VisualizationStyle style)
    {
        if (style is null)
            throw new ArgumentNullException(nameof(style));

        // The modification label is used twice: as the style's identity in the view model and as
        // the key for finding which groups use this style.
        var parameters = Convert(style.Parameters, style.ModificationLabel);
        // The method group resolves to the ControlStyle overload, and ToList makes the conversion
        // run now, in source order.
        var controlStyles = style.ControlStyles.Select(Convert).ToList();

        return new VisualizationStyleViewModel(style.ModificationLabel, parameters, controlStyles);
    }

    public StyleParametersViewModel Convert(StyleParameters style, Guid modificationLabel)
    {
        if (style is null)
            throw new ArgumentNullException(nameof(style));

        var properties = new List<StylePropertyViewModel>
        {
            new ColorStylePropertyViewModel(
                nameof(style.BackgroundColor),
                Properties.Resources.BackgroundColor,
                style.BackgroundColor,
                _visualizationRoot,
                true),

            new StringStylePropertyViewModel(
                nameof(style.Name),
                Properties.Resources.StyleName,
                style.Name,
                true),

            new MultilineStringStylePropertyViewModel(
                nameof(style.Description),
                Properties.Resources.Description,
                style.Description,
                true),

            new StringStylePropertyViewModel(
                nameof(style.Author),
                Properties.Resources.VisualizationStyleAuthor,
                style.Author,
                true),

            new StringStylePropertyViewModel(
                nameof(style.GroupName),
                Properties.Resources.VisualizationStyleGroup,
                style.GroupName,
                true),

            new ReadonlyStringStylePropertyViewModel(
                "UsedBy",
                Properties.Resources.VisualizationStyleUsedBy,
                GetStyleUsageName(modificationLabel),
                true)
        };

        return new StyleParametersViewModel(properties);
    }

    public ControlStyleViewModel Convert(ControlStyle style)
    {
        if (style is null)
            throw new ArgumentNullException(nameof(style));

        // All display data is looked up by the control type string, the same key that picks the
        // view-model class below.
        var name = _controlDisplayData.GetControlDisplayName(style.ControlType);
        var description = _controlDisplayData.GetControlDescription(style.ControlType);
        var imageResourceName = _controlDisplayData.GetControlImageResourceName(style.ControlType);
        var defaultSize = _controlDisplayData.GetControlDefaultSize(style.ControlType);

        // Properties are converted with this control's type, so their display names and long-value
        // ranges are resolved per control.
        var properties =
            style.GetProperties().Select(property => Convert(property, style.ControlType)).ToList();

        // An exact, case-sensitive match on the control type string picks the view-model subclass.
        // Every branch gets the same arguments, and any other type string falls through to
        // GenericControlStyleViewModel.
        return style.ControlType switch
        {
            "LabelModel" =>
                new LabelStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "IndicationModel" =>
                new IndicationStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "BarModel" =>
                new BarStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "DynamicTextModel" =>
                new DynamicTextStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "FloatIntegerEditorModel" =>
                new FloatIntegerEditorStyleViewModel(style.ControlType, name, description, imageResourceName,
                    defaultSize, properties, style.IsApplied),

            "TimeModel" =>
                new TimeStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "IpModel" =>
                new IpStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "LineModel" =>
                new LineStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "PolygonModel" =>
                new PolygonStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "EllipseModel" =>
                new EllipseStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "ButtonModel" =>
                new ButtonStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "TumblerModel" =>
                new TumblerStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "ToggleButtonsModel" =>
                new ToggleButtonsStyleViewModel(style.ControlType, name, description, imageResourceName,
                    defaultSize, properties, style.IsApplied),

            "ImageModel" =>
                new ImageStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "MenuModel" =>
                new MenuStyleViewModel(style.ControlType, name, description, imageResourceName, defaultSize,
                    properties, style.IsApplied),

            "ParametersListModel" =>
                new ParametersListStyleViewModel(style.ControlType, name, description, imageResourceName,
                    defaultSize, properties, style.IsApplied),

            "RealTimeGraphModel" =>
                new RealTimeGraphStyleViewModel(style.ControlType, name, description, imageResourceName,
                    defaultSize, properties, style.IsApplied),

            "SpeedometerModel" =>
                new SpeedometerStyleViewModel(style.ControlType, name, description, imageResourceName,
                    defaultSize, properties, style.IsApplied),

            _ =>
                new GenericControlStyleViewModel(style.ControlType, name, description, imageResourceName,
                    defaultSize, properties, style.IsApplied)
        };
    }

    public StylePropertyViewModel Convert(StyleProperty property, string controlType)
    {
        if (property is null)
            throw new ArgumentNullException(nameof(property));
        if (controlType is null)
            throw new ArgumentNullException(nameof(controlType));

        // The display name is looked up by the pair of control type and property name.
        var displayName = _controlDisplayData.GetPropertyDisplayName(controlType, property.Name);

        // Cases are tried in order, and a property that matches none of the four typed cases is
        // shown as editable text.
        switch (property)
        {
            case StyleColorProperty colorProperty:
                return new ColorStylePropertyViewModel(property.Name, displayName, colorProperty.Color,
                    _visualizationRoot, property.IsApplied);

            case StyleEnumProperty enumProperty:
                return new EnumStylePropertyViewModel(property.Name, displayName, enumProperty.EnumType,
                    enumProperty.Value, property.IsApplied);

            case StyleBooleanProperty booleanProperty:
                // Value is unboxed with a cast, so it must hold a bool or an InvalidCastException
                // is thrown.
                return new BooleanStylePropertyViewModel(property.Name, displayName, (bool)booleanProperty.Value,
                    property.IsApplied);

            case StyleLongProperty longProperty:
                // Long properties also need a permitted range, which the helper below looks up.
                return CreateLongPropertyViewModel(longProperty, displayName, controlType);

            default:
                // A null value is shown as an empty string.
                return new StringStylePropertyViewModel(property.Name, displayName,
                    property.Value?.ToString() ?? string.Empty, property.IsApplied);
        }
    }

    public StyleParameters ToDomain(StyleParametersViewModel parameters)
    {
        if (parameters is null)
            throw new ArgumentNullException(nameof(parameters));

        // Each field is read by name from the view-model list. First throws
        // InvalidOperationException if a name is missing or if its entry has another view-model
        // type. The UsedBy entry is ignored.
        return new StyleParameters
        {
            BackgroundColor =
                FindProperty<ColorStylePropertyViewModel>(parameters, nameof(StyleParameters.BackgroundColor)).ColorValue,
            Name = FindProperty<StringStylePropertyViewModel>(parameters, nameof(StyleParameters.Name)).Value,
            Description = FindProperty<StringStylePropertyViewModel>(parameters, nameof(StyleParameters.Description))
                .Value,
            Author = FindProperty<StringStylePropertyViewModel>(parameters, nameof(StyleParameters.Author)).Value,
            GroupName = FindProperty<StringStylePropertyViewModel>(parameters, nameof(StyleParameters.GroupName)).Value
        };
    }

    public ControlStyle ToDomain(ControlStyleViewModel controlStyle)
    {
        if (controlStyle is null)
            throw new ArgumentNullException(nameof(controlStyle));

        // Select here resolves to the StyleProperty overload and is deferred, so each property is
        // converted only when the sequence is enumerated.
        return new ControlStyle(controlStyle.ControlType, controlStyle.Properties.Select(ToDomain),
            controlStyle.IsApplied);
    }

    public StyleProperty ToDomain(StylePropertyViewModel property)
    {
        if (property is null)
            throw new ArgumentNullException(nameof(property));

        // Only these four view-model types map back; any other type throws NotSupportedException
        // naming that type.
        switch (property)
        {
            case ColorStylePropertyViewModel colorProperty:
                return new StyleColorProperty(colorProperty.Name, colorProperty.ColorValue, colorProperty.IsApplied);

            case BooleanStylePropertyViewModel booleanProperty:
                return new StyleBooleanProperty(booleanProperty.Name, booleanProperty.Value,
                    booleanProperty.IsApplied);

            case EnumStylePropertyViewModel enumProperty:
                // Enum properties go through a factory that takes the enum type alongside the
                // value.
                return StyleEnumProperty.Create(enumProperty.Name, enumProperty.Value, enumProperty.EnumType,
                    enumProperty.IsApplied);

            case LongStylePropertyViewModel longProperty:
                return new StyleLongProperty(longProperty.Name, longProperty.Value, longProperty.IsApplied);

            default:
                throw new NotSupportedException($"{property.GetType().Name} cannot be converted to a style property");
        }
    }

    private LongStylePropertyViewModel CreateLongPropertyViewModel(StyleLongProperty property, string displayName,
        string controlType)
    {
        // Bounds are looked up by the pair of control type and property name, and the view model
        // gets LongValue rather than the boxed Value.
        var (minValue, maxValue) = StyleLongPropertyRanges.Get(controlType, property.Name);
        return new LongStylePropertyViewModel(property.Name, displayName, property.LongValue, minValue, maxValue,
            _dialogMessageService, property.IsApplied);
    }

    private static T FindProperty<T>(StyleParametersViewModel parameters, string propertyName)
        where T : StylePropertyViewModel
    {
        // OfType filters by view-model class before the name test, and if several entries share a
        // name the first one wins.
        return parameters.Properties.OfType<T>().First(item => item.Name == propertyName);
    }

    private string GetStyleUsageName(Guid modificationLabel)
    {
        // Only UserGroupNode entries whose StyleId equals the label are counted.
        var groupNames = _visualizationRoot.ScreenGroups.OfType<UserGroupNode>()
            .Where(group => group.StyleId == modificationLabel)
            .Select(group => group.Title);

        // Titles are joined with a comma and a space, so groups titled Main and Alarms give "Main,
        // Alarms". With no match the result is an empty string.
        return string.Join(", ", groupNames);
    }
}
