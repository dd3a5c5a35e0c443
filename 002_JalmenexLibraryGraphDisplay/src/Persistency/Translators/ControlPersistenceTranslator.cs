/*
 * Converts control models to and from their persistence form. Saving copies the control type and
 * each property's name, value and variable type. A value is passed through the property serializer
 * when the serializer accepts it, and is stored unchanged otherwise. Loading maps the stored type
 * name to its current name and creates a new control from the matching factory. It then applies
 * the saved property types first and the values second. Finally every outdated-property service
 * gets a chance to adjust the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Persistency.Converters;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Translators;

internal sealed class ControlPersistenceTranslator : IControlPersistenceTranslator
{
    private readonly IEnumerable<VisualElementFactory> _templates;
    private readonly DisplayTypes _displayType;
    private readonly IPropertySerializer _propertySerializer;
    private readonly IEnumerable<IUpdateOutdatedPropertyService> _updateOutdatedPropertyServices;
    private readonly UpdateOutdatedControlNamesService _updateOutdatedControlNamesService;

    public ControlPersistenceTranslator(
        IEnumerable<VisualElementFactory> templates,
        DisplayTypes displayType,
        IPropertySerializer propertySerializer,
        IEnumerable<IUpdateOutdatedPropertyService> updateOutdatedPropertyServices,
        UpdateOutdatedControlNamesService updateOutdatedControlNamesService)
    {
        _templates = templates ?? throw new ArgumentNullException(nameof(templates));
        _displayType = displayType;
        _propertySerializer = propertySerializer ?? throw new ArgumentNullException(nameof(propertySerializer));
        _updateOutdatedPropertyServices = updateOutdatedPropertyServices ??
                                          throw new ArgumentNullException(nameof(updateOutdatedPropertyServices));
        _updateOutdatedControlNamesService = updateOutdatedControlNamesService ?? throw new ArgumentNullException(nameof(updateOutdatedControlNamesService));
    }

    public PersistenceControl ToPersistenceControl(ControlModel model)
    {
        // Saves the control with an empty screen name.
        return ToPersistenceControl(model, string.Empty);
    }

    public PersistenceControl ToPersistenceControl(ControlModel model, string screenName)
    {
        if (model is null)
        {
            throw new ArgumentNullException(nameof(model));
        }

        return new PersistenceControl
        {
            ScreenName = screenName,
            Type = model.Type,
            Properties = model.Properties.Select(p => new PersistanceProperty
            {
                Name = p.Name,
                Value = ConvertValueToSerializable(p.Value),
                PropertyType = ConvertValueToSerializable(p.TypeProperty)
            }).ToArray()
        };
    }

    public ControlModel ToControlModel(PersistenceControl persistenceControl, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot)
    {
        if (persistenceControl is null)
        {
            throw new ArgumentNullException(nameof(persistenceControl));
        }

        if (screenNamesMapper is null)
        {
            throw new ArgumentNullException(nameof(screenNamesMapper));
        }

        if (visualizationRoot is null)
        {
            throw new ArgumentNullException(nameof(visualizationRoot));
        }

        var updateOutdatedControlName = _updateOutdatedControlNamesService.UpdateName(persistenceControl.Type);
        // Single throws if no factory or more than one factory matches the updated type name, so
        // every stored control type must map to exactly one template.
        var template = _templates.Single(factory => factory.TypeNameElement == updateOutdatedControlName);
        var element = template.CreateElement(_displayType);
        // Property types are applied before values, so each property already has its restored
        // TypeProperty when SetValue runs.
        SetPropertiesTypesOnControl(element, persistenceControl.Properties, screenNamesMapper);
        SetPropertiesValuesOnControl(element, persistenceControl.Properties, screenNamesMapper, visualizationRoot);
        foreach (var service in _updateOutdatedPropertyServices)
        {
            // The services receive the control type as stored, not the name returned by
            // UpdateName.
            service.UpdatePropertyValue(element, persistenceControl.Type);
        }

        return element;
    }

    private void SetPropertiesValuesOnControl(ControlModel control, IEnumerable<PersistanceProperty> properties,
        ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot)
    {
        foreach (var property in properties)
        {
            // A value the serializer cannot deserialize is written back exactly as stored. A saved
            // property the control no longer has is skipped by the null-conditional call.
            if (!_propertySerializer.CanDeserialize(property.Value))
            {
                control.TryGetProperty(property.Name)?.SetValue(property.Value, false, true);
                continue;
            }
            control.TryGetProperty(property.Name)?.SetValue(_propertySerializer.Deserialize(property.Value, screenNamesMapper, visualizationRoot), false, true);
        }
    }

    private void SetPropertiesTypesOnControl(ControlModel control, IEnumerable<PersistanceProperty> properties,
        ScreenNamesMapper screenNamesMapper)
    {
        foreach (var property in properties)
        {
            // A property saved without a type keeps the type the new control was created with.
            if (property.PropertyType is null)
            {
                continue;
            }
            var persistenceProperty = control.TryGetProperty(property.Name);
            if (persistenceProperty is not null)
            {
                // No visualization root is passed when a type is deserialized, unlike when a value
                // is deserialized.
                persistenceProperty.TypeProperty = (VariableType)_propertySerializer.Deserialize(property.PropertyType, screenNamesMapper, null)!;
            }
        }
    }
    
    private object ConvertValueToSerializable(object value)
    {
        // Values the serializer does not accept, such as plain values it has no converter for, are
        // stored as they are.
        if (!_propertySerializer.CanSerialize(value))
        {
            return value;
        }
        return _propertySerializer.Serialize(value);
    }
}
