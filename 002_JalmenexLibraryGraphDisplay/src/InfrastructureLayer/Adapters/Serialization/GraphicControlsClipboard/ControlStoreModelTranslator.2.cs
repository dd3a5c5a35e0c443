/*
 * Converts controls between the in-memory ControlModel and the ControlStoreModel written to the
 * clipboard. Saving passes each property's name, value and type through the injected
 * property-value translator. Loading first renames an outdated type name. It then builds a fresh
 * control from the one factory with that name and applies every stored property type before any
 * value. Last, each outdated-property service adjusts the result using the original stored type
 * name. Malformed data raises InvalidGraphicControlsClipboardFormatException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard
{
    internal sealed class ControlStoreModelTranslator : IControlStoreModelTranslator
    {
        /// <summary>
        /// These are searched by TypeNameElement when pasting, and exactly one must match each
        /// control.
        /// </summary>
        private readonly IEnumerable<VisualElementFactory> _templates;
        /// <summary>
        /// Passed to the chosen factory's CreateElement for every pasted control.
        /// </summary>
        private readonly DisplayTypes _displayType;
        private readonly IPropertyValueStoreModelTranslator _propertyValueTranslator;
        /// <summary>
        /// Run in enumeration order on each rebuilt control, after its types and values are
        /// applied.
        /// </summary>
        private readonly IEnumerable<IUpdateOutdatedPropertyService> _updateOutdatedPropertyServices;
        private readonly UpdateOutdatedControlNamesService _updateOutdatedControlNamesService;

        /// <summary>
        /// Every reference argument is checked here, so later calls use the fields without null
        /// checks.
        /// </summary>
        public ControlStoreModelTranslator(
            IEnumerable<VisualElementFactory> templates,
            DisplayTypes displayType,
            IPropertyValueStoreModelTranslator propertyValueTranslator,
            IEnumerable<IUpdateOutdatedPropertyService> updateOutdatedPropertyServices,
            UpdateOutdatedControlNamesService updateOutdatedControlNamesService)
        {
            _templates = templates ?? throw new ArgumentNullException(nameof(templates));
            _displayType = displayType;
            _propertyValueTranslator = propertyValueTranslator ?? throw new ArgumentNullException(nameof(propertyValueTranslator));
            _updateOutdatedPropertyServices = updateOutdatedPropertyServices ?? throw new ArgumentNullException(nameof(updateOutdatedPropertyServices));
            _updateOutdatedControlNamesService = updateOutdatedControlNamesService ?? throw new ArgumentNullException(nameof(updateOutdatedControlNamesService));
        }

        /// <summary>
        /// Only Type and Properties are saved. ToArray runs the private overload for every property
        /// now, so a null or unnamed property throws here.
        /// </summary>
        public ControlStoreModel ToStoreModel(ControlModel control)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));

            return new ControlStoreModel
            {
                Type = control.Type,
                Properties = control.Properties.Select(ToStoreModel).ToArray()
            };
        }

        /// <summary>
        /// visualizationRoot is handed to the property-value translator for every stored type and
        /// value.
        /// </summary>
        public ControlModel ToControlModel(ControlStoreModel control, IVisualizationRoot visualizationRoot)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));
            if (visualizationRoot == null) throw new ArgumentNullException(nameof(visualizationRoot));

            // A missing type name or property list leaves nothing to rebuild from, so it is
            // reported as a format error rather than failing later on a null.
            if (string.IsNullOrEmpty(control.Type) || control.Properties == null)
            {
                throw new InvalidGraphicControlsClipboardFormatException(
                    "Clipboard contains unsupported graphic control data");
            }

            // The lookup uses the renamed type, but the services below still receive the original
            // control.Type.
            string templateName = _updateOutdatedControlNamesService.UpdateName(control.Type);

            // Single throws InvalidOperationException when no factory or several factories carry
            // this name, and that exception is not wrapped in the format exception.
            ControlModel controlModel = _templates
                .Single(factory => factory.TypeNameElement == templateName)
                .CreateElement(_displayType);

            // Types get their own full pass before values, so every value is set on a property
            // that already carries its stored type.
            SetPropertiesTypesOnControl(controlModel, control.Properties, visualizationRoot);
            SetPropertiesValuesOnControl(controlModel, control.Properties, visualizationRoot);

            foreach (var treeNodeMenuActionUpdaters in _updateOutdatedPropertyServices)
            {
                treeNodeMenuActionUpdaters.UpdatePropertyValue(controlModel, control.Type);
            }

            return controlModel;
        }

        /// <summary>
        /// Value and TypeProperty both go through the same translator overload, so they are stored
        /// as the same BasePropertyValueStoreModel kinds.
        /// </summary>
        private PropertyStoreModel ToStoreModel(IElementProperty property)
        {
            if (property == null || string.IsNullOrEmpty(property.Name))
            {
                throw new InvalidGraphicControlsClipboardFormatException(
                    "Clipboard contains unsupported graphic control data");
            }

            return new PropertyStoreModel
            {
                Name = property.Name,
                Value = _propertyValueTranslator.ToStoreModel(property.Value),
                PropertyType = _propertyValueTranslator.ToStoreModel(property.TypeProperty)
            };
        }

        private void SetPropertiesTypesOnControl(
            ControlModel control,
            IEnumerable<PropertyStoreModel> properties,
            IVisualizationRoot visualizationRoot)
        {
            // Each entry is validated before lookup. A malformed entry therefore fails the paste
            // even when the new control has no property by that name.
            foreach (var propertyStoreModel in properties)
            {
                if (propertyStoreModel == null
                    || string.IsNullOrEmpty(propertyStoreModel.Name)
                    || propertyStoreModel.PropertyType == null)
                {
                    throw new InvalidGraphicControlsClipboardFormatException(
                        "Clipboard contains unsupported graphic control data");
                }

                BasePropertyElement? propertyElement = control.TryGetProperty(propertyStoreModel.Name);
                // Stored names that the freshly created control doesn't define are skipped without
                // error.
                if (propertyElement == null)
                {
                    continue;
                }

                object propertyType = _propertyValueTranslator.ToModel(
                    propertyStoreModel.PropertyType,
                    visualizationRoot);

                // Any translated result that is not a VariableType, including null, is treated as
                // bad data.
                if (propertyType is not VariableType variableType)
                {
                    throw new InvalidGraphicControlsClipboardFormatException(
                        "Clipboard contains unsupported graphic control data");
                }

                propertyElement.TypeProperty = variableType;
            }
        }

        private void SetPropertiesValuesOnControl(
            ControlModel control,
            IEnumerable<PropertyStoreModel> properties,
            IVisualizationRoot visualizationRoot)
        {
            foreach (var propertyStoreModel in properties)
            {
                // Same checks as the type pass, except that Value is required instead of
                // PropertyType. Both passes therefore reject an entry missing either one.
                if (propertyStoreModel == null
                    || string.IsNullOrEmpty(propertyStoreModel.Name)
                    || propertyStoreModel.Value == null)
                {
                    throw new InvalidGraphicControlsClipboardFormatException(
                        "Clipboard contains unsupported graphic control data");
                }

                BasePropertyElement? propertyElement = control.TryGetProperty(propertyStoreModel.Name);
                if (propertyElement == null)
                {
                    continue;
                }

                object value = _propertyValueTranslator.ToModel(propertyStoreModel.Value, visualizationRoot);
                propertyElement.SetValue(value, false, true);
            }
        }
    }
}
