/*
 * Writes variable bindings into description items loaded from a template, then stores the items
 * back. Build needs exactly one NODE_KAT node and reuses or creates the PROPERTIES and DESCRIPTORS
 * nodes. For each variable, in list order, it adds a catalog NODE that refers to a PROPERTY shared
 * by all variables of that type and to a DESCRIPTOR of its own that holds the variable's uid. It
 * also registers the link with the resources manager under the same running parameter number.
 */
using Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.GraphicInterfaces;
using Jalmenex.BinaryVisualizationFormat.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Jalmenex.BinaryVisualizationFormat.Application
{
    /// <summary>
    /// Записывает в файл привязки информацию о найденных переменных для файлов-проектов ДЦУ 2.0.
    /// </summary>
    internal sealed class BuildVisualizationContainerService
    {
        private readonly IVariablesUidRepository _uidRepository;
        private readonly IDescriptionItemRepository _descriptionItemRepo;

        internal BuildVisualizationContainerService(IVariablesUidRepository uidRepository, 
            IDescriptionItemRepository descriptionItemRepo)
        {
            _uidRepository = uidRepository ?? throw new ArgumentNullException(nameof(uidRepository));
            _descriptionItemRepo = descriptionItemRepo;
        }

        internal void Build(ICompilationResourcesManager resourceManager, IReadOnlyList<VisualizationVariableData> variables)
        {
            var descriptionItems = _descriptionItemRepo.LoadFromTemplateIfExist().ToList();

            // SingleOrDefault fails both when NODE_KAT is missing (the formatted NodeNotFound
            // message) and when it occurs more than once. A duplicate PROPERTIES or DESCRIPTORS
            // node also throws below, while a missing one is created detached.
            var nodeCatalog = descriptionItems.GetNodes("NODE_KAT").SingleOrDefault() ??
                              throw new InvalidOperationException(string.Format(Resources.NodeNotFound, "NODE_KAT"));
            var propertiesNode = descriptionItems.GetNodes("PROPERTIES").SingleOrDefault() ??
                                 CreateDescriptionItem("PROPERTIES");
            var descriptorsNode = descriptionItems.GetNodes("DESCRIPTORS").SingleOrDefault() ??
                                   CreateDescriptionItem("DESCRIPTORS");
            var containerName = descriptionItems.GetContainerName();

            // Running index shared by the local function: the i-th variable gets P{i}, DES_P{i}
            // and link index i, so the third variable gets P2, DES_P2 and 2.
            var parameterNumber = 0;
            void CreateNodeForVariable(VisualizationVariableData variable)
            {
                var parameterName = "P" + parameterNumber;
                var variableType = variable.Type;
                // If the first variable is Int16, its property is created as VISU_P0. A later
                // Int16 variable reuses that node, so its catalog NODE refers to VISU_P0 while its
                // descriptor is still its own DES_P{n}.
                var paramNode = BuildInputNode(propertiesNode, "VISU_" + parameterName, variableType);
                var descriptor = CreateDescriptionItem("DESCRIPTOR", "DES_" + parameterName).SetPropertyValue("M0x0D",
                    _uidRepository.GetUidForVariable(variable.UniqueId).ToString());
                descriptorsNode.Children.Add(descriptor);
                nodeCatalog.Children.Add(CreateNode(parameterName, paramNode.OpeningAttributes,
                    descriptor.OpeningAttributes));
                // Called before the increment below, so the link index equals the P number of the
                // catalog node. An unsupported type throws earlier in this function, after the
                // earlier variables were already linked here, and Store is not reached.
                resourceManager.AddVariableLinkToNodeInExpFile(variable.UniqueId, containerName, parameterNumber, variable.IsReadWrite);
                parameterNumber++;
            }

            foreach (var visualizationVariableData in variables)
            {
                CreateNodeForVariable(visualizationVariableData);
            }

            // A PROPERTIES or DESCRIPTORS node created above is stored too, so the nodes' references
            // resolve.
            if (variables.Count > 0)
            {
                if (!descriptionItems.GetNodes("PROPERTIES").Any())
                {
                    descriptionItems.Add(propertiesNode);
                }

                if (!descriptionItems.GetNodes("DESCRIPTORS").Any())
                {
                    descriptionItems.Add(descriptorsNode);
                }
            }

            // Runs even when variables is empty; the items then go back as loaded, with no
            // detached nodes added.
            _descriptionItemRepo.Store(descriptionItems);
        }

        /// <summary>
        /// Returns an existing matching PROPERTY child or a new one appended to propertiesNode;
        /// propertyName is used only in the second case. Throws if the node's tag is not exactly
        /// PROPERTIES.
        /// </summary>
        private static DescriptionItem BuildInputNode(DescriptionItem propertiesNode, string propertyName, VariableType variableType)
        {
            if (!string.Equals(propertiesNode.Tag, "PROPERTIES", StringComparison.Ordinal))
            {
                throw new InvalidOperationException();
            }

            var typeName = ConvertVariableTypeName(variableType);
            var typeSize = ConvertVariableTypeSize(variableType);

            // The search arguments mirror the flag values and the type name and size that a new
            // node gets below, so a node made for an earlier variable of the same type is found
            // again.
            var paramNode = propertiesNode.Children.FindPropertyNode(true, true, true, false, typeName, typeSize);
            if (paramNode is not null)
            {
                return paramNode;
            }

            paramNode = CreateDescriptionItem("PROPERTY", propertyName)
                .SetPropertyValue("READ", "YES")
                .SetPropertyValue("WRITE", "YES")
                .SetPropertyValue("OPERATIVE", "YES")
                .SetPropertyValue("KOMPLEX_TYPES", "NO")
                .SetPropertyValue("TYPE", typeName)
                .SetPropertyValue("SIZE", typeSize.ToString());

            propertiesNode.Children.Add(paramNode);
            return paramNode;
        }

        private static DescriptionItem CreateNode(string parameterName,
            string propertyName, string descriptorName) =>
            CreateDescriptionItem("NODE")
                .SetPropertyValue("PROPERTY", propertyName)
                .SetPropertyValue("VALUE", parameterName)
                .SetPropertyValue("DESCRIPTOR", descriptorName);

        private static DescriptionItem CreateDescriptionItem(string tag,
            string openingAttribute = null) =>
            new DescriptionItem(tag, null, null)
            {
                OpeningAttributes = openingAttribute,
            };

        /// <summary>
        /// Int16 and Int32 share the name UNSIGNED and differ only in size (2 versus 4), so they
        /// get separate PROPERTY nodes. Any other type, Text included, throws.
        /// </summary>
        private static string ConvertVariableTypeName(VariableType variableType)
        {
            return variableType switch
            {
                VariableType.Bit => "ENUM",
                VariableType.Int16 => "UNSIGNED",
                VariableType.Int32 => "UNSIGNED",
                VariableType.Float => "FLOAT",
                _ => throw new NotSupportedException()
            };
        }

        private static int ConvertVariableTypeSize(VariableType variableType)
        {
            return variableType switch
            {
                VariableType.Bit => 1,
                VariableType.Int16 => 2,
                VariableType.Int32 => 4,
                VariableType.Float => 4,
                _ => throw new NotSupportedException()
            };
        }
    }
}
