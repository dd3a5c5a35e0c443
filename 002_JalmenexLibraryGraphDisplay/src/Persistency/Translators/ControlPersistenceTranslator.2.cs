/*
 * Translates controls to and from their stored form. Saving writes each property's value and type,
 * passing each through the property serializer when it accepts them and storing them as they are
 * when it does not. Loading maps an outdated type name to its current one and has the single
 * matching factory create a fresh control for the display type. It then applies stored property
 * types, then stored values, and finally lets each update service adjust outdated values. Unknown
 * property names are skipped on load.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Persistency.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Translators
{
    internal sealed class ControlPersistenceTranslator : IControlPersistenceTranslator
    {
        /// <summary>
        /// These are the factories searched on load, and exactly one must match each stored type
        /// name.
        /// </summary>
        private readonly IEnumerable<VisualElementFactory> _templates;
        private readonly IPropertySerializer _propertySerializer;
        private readonly IEnumerable<IUpdateOutdatedPropertyService> _updateOutdatedPropertyServices;
        private readonly UpdateOutdatedControlNamesService _updateOutdatedControlNamesService;
        /// <summary>
        /// Every control created on load is built for this display type.
        /// </summary>
        private readonly DisplayTypes _displayType;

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
            _updateOutdatedPropertyServices = updateOutdatedPropertyServices ?? throw new ArgumentNullException(nameof(updateOutdatedPropertyServices));
            _updateOutdatedControlNamesService = updateOutdatedControlNamesService ?? throw new ArgumentNullException(nameof(updateOutdatedControlNamesService));
        }

        public PersistenceControl ToPersistenceControl(ControlModel model)
        {
            // The screen name is stored as an empty string.
            return ToPersistenceControl(model, string.Empty);
        }

        public PersistenceControl ToPersistenceControl(ControlModel model, string screenName)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            return new PersistenceControl
            {
                ScreenName = screenName,
                Type = model.Type,
                Properties = model.Properties.Select(p =>
                    new PersistanceProperty { Name = p.Name, Value = ConvertValueToSerializable(p.Value), PropertyType = ConvertValueToSerializable(p.TypeProperty) }
                    ).ToArray()
            };
        }

        public ControlModel ToControlModel(PersistenceControl persistenceControl, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot)
        {
            if (persistenceControl == null)
            {
                throw new ArgumentNullException(nameof(persistenceControl));
            }

            if (screenNamesMapper == null)
            {
                throw new ArgumentNullException(nameof(screenNamesMapper));
            }

            if (visualizationRoot == null)
            {
                throw new ArgumentNullException(nameof(visualizationRoot));
            }

            // Stored type names are mapped to their current names before the factory lookup, so
            // controls saved under an old name still load.
            string templateName = _updateOutdatedControlNamesService.UpdateName(persistenceControl.Type);

            // Single throws InvalidOperationException when no factory matches or when more than
            // one does.
            VisualElementFactory template = _templates.Single(factory => factory.TypeNameElement == templateName);
            ControlModel element = template.CreateElement(_displayType);

            // Types are applied before values, so each property already carries its stored
            // VariableType when SetValue runs.
            SetPropertiesTypesOnControl(element, persistenceControl.Properties, screenNamesMapper);

            SetPropertiesValuesOnControl(element, persistenceControl.Properties, screenNamesMapper, visualizationRoot);

            // Each service gets the type name as it was stored, not the updated name, so it can
            // tell which old form the control came from.
            foreach (IUpdateOutdatedPropertyService service in _updateOutdatedPropertyServices)
            {
                service.UpdatePropertyValue(element, persistenceControl.Type);
            }

            return element;
        }

        private void SetPropertiesValuesOnControl(ControlModel control, IEnumerable<PersistanceProperty> properties, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot)
        {
            foreach (PersistanceProperty pProperty in properties)
            {
                BasePropertyElement property;
                // The serializer does not handle this value, so it is applied exactly as stored.
                // Both branches pass the same SetValue flags.
                if (!_propertySerializer.CanDeserialize(pProperty.Value))
                {
                    property = control.TryGetProperty(pProperty.Name);
                    property?.SetValue(pProperty.Value, false, true);
                    continue;
                }
                object value = _propertySerializer.Deserialize(pProperty.Value, screenNamesMapper, visualizationRoot);
                property = control.TryGetProperty(pProperty.Name);
                property?.SetValue(value, false, true);
            }
        }

        private void SetPropertiesTypesOnControl(ControlModel control, IEnumerable<PersistanceProperty> properties, ScreenNamesMapper screenNamesMapper)
        {
            foreach (PersistanceProperty pProperty in properties)
            {
                // A null PropertyType leaves the type that the factory set.
                if (pProperty.PropertyType != null)
                {
                    BasePropertyElement? property = control.TryGetProperty(pProperty.Name);
                    if (property != null)
                    {
                        // There is no CanDeserialize check here, so the injected serializer must
                        // handle every stored PropertyType. The result must also be a
                        // VariableType, or the cast throws.
                        property.TypeProperty = (VariableType)_propertySerializer.Deserialize(pProperty.PropertyType, screenNamesMapper);
                    }
                }
            }
        }

        /// <summary>
        /// A value the serializer does not accept is returned unchanged and is stored as it is.
        /// </summary>
        private object ConvertValueToSerializable(object value)
        {
            if (!_propertySerializer.CanSerialize(value))
            {
                return value;
            }

            return _propertySerializer.Serialize(value);
        }
    }
}
