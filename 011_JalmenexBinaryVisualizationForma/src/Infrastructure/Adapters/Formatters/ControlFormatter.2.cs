/*
 * Builds a leaf format object for a control and takes its type code from the repository by the
 * control's name. Its properties are filtered, and each one left is turned into an attribute by
 * the shared AttributeFormatter. The attribute selection is protected so derived formatters, such
 * as the device button formatter, can reuse it and add attributes of their own.
 */
using System;
using System.Linq;
using JalmenexFormatTreePacker;
using System.Collections.Generic;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class ControlFormatter : IObjectFormatter<IControl>
    {
        private readonly AttributeFormatter _attributeFormatter;
        /// <summary>
        /// These are private protected so subclasses in this assembly can draw ids and query the
        /// repository directly.
        /// </summary>
        private protected IIdGenerator _idGenerator;
        private protected IVisualizationTypesRepository _visualizationTypesRepository;

        public ControlFormatter
        (
            AttributeFormatter attributeFormatter,
            IIdGenerator idGenerator,
            IVisualizationTypesRepository visualizationTypesRepository
        )
        {
            _attributeFormatter = attributeFormatter ?? throw new ArgumentNullException(nameof(attributeFormatter));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _visualizationTypesRepository = visualizationTypesRepository ??
                                            throw new ArgumentNullException(nameof(visualizationTypesRepository));
        }

        public FormatObject MakeFormattedObject(IControl controlElement)
        {
            var control = controlElement ?? throw new ArgumentNullException(nameof(controlElement));
            var attributes = SelectAttributesFromProperties(control);
			
            return new FormatObject
            (
                new List<FormatObject>(),
                attributes, 
                _visualizationTypesRepository.GetObjectTypeId(controlElement.Name), 
                _idGenerator.GetNextId()
            );
        }

        protected List<FormatAttribute> SelectAttributesFromProperties(IControl control)
        {
            // Keeps each property whose value is not null and whose name the repository can map to
            // an attribute id for this control's name. These are formatted in property order, and
            // any attribute returned as null is dropped. Every kept property must implement
            // IFormatterType, or the cast throws InvalidCastException.
            return control.Properties
                .Where(p => p.Value != null)
                .Where(p => _visualizationTypesRepository.CanGetAttributeTypeId(control.Name, p.Name, out _))
                .Select(p => _attributeFormatter.MakeFormattedAttribute(p, control.Name, ((IFormatterType)p).FormatterType))
                .Where(a => a != null)
                .ToList();
        }
    }
}
