/*
 * Builds a tree of ParametersCatalog objects from catalog description items. The constructors keep
 * the PROPERTY and DESCRIPTOR nodes for later lookups. CreateCatalogWithParameters walks each
 * catalog item, resolves its descriptor and skips Invisible ones. It turns NODE children into
 * Parameter objects through CreateParameters and recurses into NODE_KAT children. Catalogs that
 * end up with no parameters and no nested catalogs are dropped, and results are produced lazily by
 * iterators.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.DeviceContainersVer2
{
    /// <summary>
    /// Фабрика разделов, которые могут содержать в себе параметры.
    /// </summary>
    public sealed class ParametersCatalogFactory
    {
        /// <summary>
        /// Passed unchanged to every Parameter, because CreateCatalogWithParameters always hands
        /// this value to CreateParameters.
        /// </summary>
        private readonly int _startModbusRegister;
        private readonly List<DescriptionItem> _propertyNodes;
        private readonly List<DescriptionItem> _descriptorNodes;
        private readonly List<DescriptionItem> _nodesWithValue;
        /// <summary>
        /// Positions in _nodesWithValue. A node found at one of these positions is not turned into
        /// a parameter.
        /// </summary>
        private readonly List<int> _linkedParameterIndexes;
        private readonly IFindParameterDescriptorService _findDescriptorNodeService;
        private readonly FindPropertySectionService _findParameterPropertyService;
        /// <summary>
        /// Stays null with the first constructor, and then no node is filtered out by it.
        /// </summary>
        private readonly IDescriptionNodeSpecification _nodeSpecification;
        public ParametersCatalogFactory(IEnumerable<DescriptionItem> propertyNodes, IEnumerable<DescriptionItem> descriptorNodes, IEnumerable<DescriptionItem> nodesWithValue, int startModbusRegister = 0, IEnumerable<int> linkedParameterIndexes = null)
        {
            _startModbusRegister = startModbusRegister;
            _propertyNodes = propertyNodes.GetNodes("PROPERTY").ToList();
            _descriptorNodes = descriptorNodes.GetNodes("DESCRIPTOR").ToList();
            _linkedParameterIndexes = linkedParameterIndexes?.ToList() ?? new List<int>();
            _findDescriptorNodeService = new FindDescriptorSectionService();
            _findParameterPropertyService = new FindPropertySectionService();
            // Empty when built through the second constructor, so IndexOf gives -1 for every node
            // there.
            _nodesWithValue = nodesWithValue.ToList();
        }

        /// <summary>
        /// Only parameter nodes that satisfy <paramref name="nodeSpecification"/> become parameters.
        /// </summary>
        public ParametersCatalogFactory(IEnumerable<DescriptionItem> propertyNodes, IEnumerable<DescriptionItem> descriptorNodes, IFindParameterDescriptorService findDescriptorNodeService, int startModbusRegister, IDescriptionNodeSpecification nodeSpecification)
            : this(propertyNodes, descriptorNodes, Enumerable.Empty<DescriptionItem>(), startModbusRegister)
        {
            // Runs after the chained constructor, replacing the default
            // FindDescriptorSectionService it set.
            _findDescriptorNodeService = findDescriptorNodeService;
            _nodeSpecification = nodeSpecification;
        }

        /// <summary>
        /// Создает иерархию каталогов с параметрами.
        /// </summary>
        /// <param name="nodeCatalogs">Элементы описания, представляющих каталоги с параметрами.</param>
        /// <param name="stringValueConverter">Служит для преобразования значения заголовка каталога.</param>
        /// <returns>Перечисление каталогов.</returns>
        public IEnumerable<ParametersCatalog> CreateCatalogWithParameters(IEnumerable<DescriptionItem> nodeCatalogs, TypeConverter stringValueConverter, AutoParamSettings autoParamSettings, IComparer<Parameter> parameterComparer = null)
        {
            // Nothing here runs until the result is enumerated, since the method is an iterator.
            foreach (var descriptionItem in nodeCatalogs.ToList())
            {
                var paramTags = descriptionItem.Children
                    .GroupBy(item => item.Tag)
                    .ToDictionary(items => items.Key, items => items.Select(item => item));
                // With the default service, a catalog whose DESCRIPTOR value matches no descriptor
                // throws InvalidOperationException during enumeration.
                var descriptor = _findDescriptorNodeService.FindByOpeningAttribute(descriptionItem.GetPropertyValue("DESCRIPTOR"), _descriptorNodes);
                // Skipping here drops the catalog's whole subtree, nested catalogs included.
                if (descriptor.GetCustomAttributes().Contains(CustomAttributes.Invisible))
                    continue;
                var catalogId = descriptor.GetUniqueId();
                var parameterNodes = paramTags.TryGetValue("NODE", out var node) ? node.WhereNodeContainsValue() : Enumerable.Empty<DescriptionItem>();
                var catalogNodes = paramTags.TryGetValue("NODE_KAT", out var nodeKat) ? nodeKat : Enumerable.Empty<DescriptionItem>();
                var parameters = CreateParameters(parameterNodes, _startModbusRegister).ToList();
                if (parameterComparer != null)
                    parameters = parameters.OrderBy(parameter => parameter, parameterComparer).ToList();
                // Nested catalogs are fully built before the emptiness check. Example: a catalog
                // with no NODE children and one NODE_KAT child whose parameters are all Invisible
                // drops the child and then drops itself too.
                var catalogs = CreateCatalogWithParameters(catalogNodes, stringValueConverter, autoParamSettings, parameterComparer).ToList();
                if (!parameters.Any() && !catalogs.Any())
                    continue;

                // The cast throws InvalidCastException if the converter returns a non-string
                // value.
                yield return new ParametersCatalog(catalogId, parameters, catalogs, autoParamSettings)
                {
                    DisplayName = (string)stringValueConverter.ConvertFrom(descriptor.GetCurrentCultureDisplayName()),
                };
            }
        }

        private IEnumerable<Parameter> CreateParameters(IEnumerable<DescriptionItem> nodes, int startModbusRegister = 0)
        {
            foreach (var node in nodes)
            {
                var index = _nodesWithValue.IndexOf(node);
                // If the specification is null, the comparison yields null rather than false, so
                // the node is kept. Example: with linked indexes {2}, the node at position 2 of
                // _nodesWithValue is skipped, and a node absent from that list has index -1.
                if (_linkedParameterIndexes.Contains(index) || _nodeSpecification?.IsSatisfied(node) == false)
                    continue;

                var descriptorNode = _findDescriptorNodeService.FindByOpeningAttribute(node.GetPropertyValue("DESCRIPTOR"), _descriptorNodes);
                if (descriptorNode.GetCustomAttributes().Contains(CustomAttributes.Invisible))
                    continue;
                // The concrete property service throws InvalidOperationException when no PROPERTY
                // node matches.
                var propertyNode = _findParameterPropertyService.FindByOpeningAttribute(node.GetPropertyValue("PROPERTY"), _propertyNodes);
                // The type and its size come from the property node, while the mapping mode comes
                // from the descriptor node.
                var paramType = ParameterType.Create(propertyNode.GetParameterType(), propertyNode.GetParameterTypeSize(), descriptorNode.GetMappingMode());

                yield return new Parameter(paramType, propertyNode, descriptorNode, startModbusRegister);
            }
        }
    }
}
