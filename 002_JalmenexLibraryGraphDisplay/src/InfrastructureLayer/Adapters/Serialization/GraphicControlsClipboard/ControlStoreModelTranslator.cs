/*
 * Converts graphic controls between the in-memory ControlModel and the ControlStoreModel used for
 * clipboard data. Writing keeps each control's type name and maps each property's name, value and
 * type through the injected property value translator. Reading first renames an outdated type name
 * and builds a fresh control from the one factory with that name. It then restores the property
 * types on that control, then the property values, and finally lets each outdated-property service
 * adjust the result. A missing type name, property list, property name, property type or property
 * value raises InvalidGraphicControlsClipboardFormatException.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard;

internal sealed class ControlStoreModelTranslator : IControlStoreModelTranslator
{
    /// <summary>
    /// Candidate factories; on a read, exactly one must match the requested type name.
    /// </summary>
    private readonly IEnumerable<VisualElementFactory> _templates;
    /// <summary>
    /// Passed to every factory call, so all controls built by one instance share one display type.
    /// </summary>
    private readonly DisplayTypes _displayType;
    private readonly IPropertyValueStoreModelTranslator _propertyValueTranslator;
    /// <summary>
    /// Run in enumeration order after a control's properties are restored.
    /// </summary>
    private readonly IEnumerable<IUpdateOutdatedPropertyService> _updateOutdatedPropertyServices;
    private readonly UpdateOutdatedControlNamesService _updateOutdatedControlNamesService;

    public ControlStoreModelTranslator(IEnumerable<VisualElementFactory> templates, DisplayTypes displayType, IPropertyValueStoreModelTranslator propertyValueTranslator, IEnumerable<IUpdateOutdatedPropertyService> updateOutdatedPropertyServices, UpdateOutdatedControlNamesService updateOutdatedControlNamesService)
    {
        _templates = templates ?? throw new ArgumentNullException(nameof(templates));
        _displayType = displayType;
        _propertyValueTranslator = propertyValueTranslator ?? throw new ArgumentNullException(nameof(propertyValueTranslator));
        _updateOutdatedPropertyServices = updateOutdatedPropertyServices ?? throw new ArgumentNullException(nameof(updateOutdatedPropertyServices));
        _updateOutdatedControlNamesService = updateOutdatedControlNamesService ?? throw new ArgumentNullException(nameof(updateOutdatedControlNamesService));
    }

    public ControlStoreModel ToStoreModel(ControlModel control)
    {
        if (control == null) throw new ArgumentNullException(nameof(control));

        return new ControlStoreModel
        {
            Type = control.Type,
            Properties = control.Properties.Select(ToStoreModel).ToArray()
        };
    }

    public ControlModel ToControlModel(ControlStoreModel control, IVisualizationRoot visualizationRoot)
    {
        if (control == null) throw new ArgumentNullException(nameof(control));
        if (visualizationRoot == null) throw new ArgumentNullException(nameof(visualizationRoot));
        // Checked first so that a missing type or property list surfaces as a clipboard format
        // error rather than as a null reference later on.
        if (string.IsNullOrEmpty(control.Type) || control.Properties == null) throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");

        // The stored name goes through the rename service first, so a control copied under an
        // older type name still finds its current factory.
        string templateName = _updateOutdatedControlNamesService.UpdateName(control.Type);
        // Single throws InvalidOperationException, not the clipboard format exception, when no
        // factory or more than one factory has this name.
        VisualElementFactory template = _templates.Single(factory => factory.TypeNameElement == templateName);
        ControlModel createdControl = template.CreateElement(_displayType);

        // All property types are set before any value, so each SetValue call sees the restored
        // type of its property.
        SetPropertiesTypesOnControl(createdControl, control.Properties, visualizationRoot);
        SetPropertiesValuesOnControl(createdControl, control.Properties, visualizationRoot);

        foreach (IUpdateOutdatedPropertyService updateService in _updateOutdatedPropertyServices)
        {
            // Services receive the type name as it was stored, not the name returned by the rename
            // service.
            updateService.UpdatePropertyValue(createdControl, control.Type);
        }

        return createdControl;
    }

    private PropertyStoreModel ToStoreModel(IElementProperty property)
    {
        if (property == null || string.IsNullOrEmpty(property.Name)) throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");

        return new PropertyStoreModel
        {
            Name = property.Name,
            Value = _propertyValueTranslator.ToStoreModel(property.Value),
            PropertyType = _propertyValueTranslator.ToStoreModel(property.TypeProperty)
        };
    }

    private void SetPropertiesTypesOnControl(ControlModel control, IEnumerable<PropertyStoreModel> properties, IVisualizationRoot visualizationRoot)
    {
        foreach (PropertyStoreModel propertyModel in properties)
        {
            if (propertyModel == null || string.IsNullOrEmpty(propertyModel.Name) || propertyModel.PropertyType == null) throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
            // Stored properties that the new control lacks are skipped, but only after the checks
            // above, so an unknown property with no type still fails the whole read.
            if (control.TryGetProperty(propertyModel.Name) is not { } property) continue;

            object propertyType = _propertyValueTranslator.ToModel(propertyModel.PropertyType, visualizationRoot);
            // Anything that is not a VariableType, including a null result from the translator, is
            // rejected.
            if (propertyType is not VariableType variableType) throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");

            property.TypeProperty = variableType;
        }
    }

    private void SetPropertiesValuesOnControl(ControlModel control, IEnumerable<PropertyStoreModel> properties, IVisualizationRoot visualizationRoot)
    {
        foreach (PropertyStoreModel propertyModel in properties)
        {
            // A null Value fails here even for a property that the control does not have.
            if (propertyModel == null || string.IsNullOrEmpty(propertyModel.Name) || propertyModel.Value == null) throw new InvalidGraphicControlsClipboardFormatException("Clipboard contains unsupported graphic control data");
            // When the control lacks the property, the null-conditional skips the whole call, so
            // the stored value is never converted.
            control.TryGetProperty(propertyModel.Name)?.SetValue(_propertyValueTranslator.ToModel(propertyModel.Value, visualizationRoot), false, true);
        }
    }
}
