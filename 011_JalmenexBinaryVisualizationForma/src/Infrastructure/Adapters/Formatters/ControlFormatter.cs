/*
 * Turns a control into a childless node. Its attributes come from the control's properties, and
 * its type id comes from the first format policy that applies, or else from the repository by
 * control name. The same policy also decides which properties are encoded, and properties are
 * further limited to those the repository knows an attribute type for under the control's name.
 */
using JalmenexFormatTreePacker;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    internal class ControlFormatter : IObjectFormatter<IControl>
    {
        private readonly AttributeFormatter _attributeFormatter;
        private readonly IReadOnlyList<IControlFormatPolicy> _formatPolicies;
        
        private protected IIdGenerator _idGenerator;
        private protected IVisualizationTypesRepository _visualizationTypesRepository;
        
        public ControlFormatter(
            AttributeFormatter attributeFormatter,
            IIdGenerator idGenerator,
            IVisualizationTypesRepository visualizationTypesRepository,
            IEnumerable<IControlFormatPolicy> formatPolicies = null)
        {
            _attributeFormatter = attributeFormatter ?? throw new ArgumentNullException(nameof(attributeFormatter));
            _idGenerator = idGenerator ?? throw new ArgumentNullException(nameof(idGenerator));
            _visualizationTypesRepository = visualizationTypesRepository 
                ?? throw new ArgumentNullException(nameof(visualizationTypesRepository));
            // A null policy list becomes empty, and the given sequence is copied once so that
            // later lookups do not enumerate it again.
            _formatPolicies = formatPolicies != null ? formatPolicies.ToList() : new List<IControlFormatPolicy>();
        }

        public FormatObject MakeFormattedObject(IControl controlElement)
        {
            var control = controlElement ?? throw new ArgumentNullException(nameof(controlElement));
            var attributes = SelectAttributesFromProperties(control);

            return new FormatObject(
                new List<FormatObject>(),
                attributes,
                GetDeviceObjectTypeId(control),
                _idGenerator.GetNextId());
        }

        /// <summary>
        /// If no policy applies, or the applicable policy answers null, the type id is looked up by
        /// control name instead.
        /// </summary>
        private byte GetDeviceObjectTypeId(IControl control)
        {
            var applicablePolicy = GetApplicablePolicy(control);
            return applicablePolicy?.GetDeviceObjectType(control) 
                   ?? _visualizationTypesRepository.GetObjectTypeId(control.Name);
        }

        /// <summary>
        /// The first match wins, so the order of policies given to the constructor sets their
        /// priority.
        /// </summary>
        private IControlFormatPolicy GetApplicablePolicy(IControl control)
        {
            return _formatPolicies.FirstOrDefault(policy => policy.CanApply(control));
        }
        
        protected List<FormatAttribute> SelectAttributesFromProperties(IControl control)
        {
            var policy = GetApplicablePolicy(control);
            
            // Filters run in order: null values, then the policy veto, then the repository check.
            // Each remaining property must implement IFormatterType or the cast throws
            // InvalidCastException, and attributes the formatter returns as null are dropped.
            return control.Properties
                .Where(p => p.Value != null)
                .Where(p => policy == null || policy.ShouldFormatProperty(control, p))
                .Where(p => _visualizationTypesRepository.CanGetAttributeTypeId(control.Name, p.Name, out _))
                .Select(p => _attributeFormatter.MakeFormattedAttribute(p, control.Name, ((IFormatterType) p).FormatterType))
                .Where(a => a != null)
                .ToList();
        }
    }
}
