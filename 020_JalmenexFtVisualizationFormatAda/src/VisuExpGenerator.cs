/*
 * Regenerates the exp file of a container. The template is read from the binary directory,
 * deserialized into description items, extended with one input node per used variable, and
 * serialized to the output file in the same directory. For every variable it adds a DESCRIPTOR
 * holding the variable's uid, reuses or adds a matching PROPERTY, and adds a NODE in NODE_KAT
 * linking the two. The same index is reported to the compilation resources manager along with the
 * container name. GenerateVisuExp reads that name from the template into a field BuildInputs
 * depends on, so it must run first.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.FtVisualizationFormatAdapter.Properties;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Services;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;

namespace Jalmenex.FtVisualizationFormatAdapter
{
    /// <summary>
    /// Класс, выполняющий генерацию и обновление exp-файла для контейнера.
    /// </summary>
    internal class VisuExpGenerator
    {
        private readonly string _visuExpTemplateFilePath;
        private readonly string _visuExpFilePath;
        private readonly VariablesUidRepository _uidRepository;
        /// <summary>
        /// Set on each GenerateVisuExp call and null until then.
        /// </summary>
        private string _containerName;

        /// <summary>
        /// Инициализирует новый экземпляр класса VisuExpGenerator.
        /// </summary>
        public VisuExpGenerator(VariablesUidRepository uidRepository, string visuExpTemplateFilePath, string visuExpFilePath)
        {
            if (string.IsNullOrEmpty(visuExpTemplateFilePath))
            {
                throw new ArgumentException("'visuExpTemplateFilePath' cannot be null or empty", "visuExpTemplateFilePath");
            }

            if (string.IsNullOrEmpty(visuExpFilePath))
            {
                throw new ArgumentException("'visuExpFilePath' cannot be null or empty", "visuExpFilePath");
            }

            _uidRepository = uidRepository ?? throw new ArgumentNullException("uidRepository");
            _visuExpTemplateFilePath = visuExpTemplateFilePath;
            _visuExpFilePath = visuExpFilePath;
        }

        /// <summary>
        /// Обновляет exp-файл с данными о переменных, привязываемых к узлам графических экранов.
        /// </summary>
        public void GenerateVisuExp(string pathToBin, IEnumerable<IVariable> usedVariableDescriptors, ICompilationResourcesManager resouceManager)
        {
            // Both file paths are relative to pathToBin. The whole template is read into memory
            // before it is deserialized.
            var tags = DescriptionItemSerializer.Deserialze(new MemoryStream(File.ReadAllBytes(Path.Combine(pathToBin, _visuExpTemplateFilePath))))
                .ToList();

            // The name is stored before the nodes are built because BuildInputs passes it to the
            // resources manager.
            _containerName = tags.GetContainerName();

            var outputFileItems = BuildInputOutputNodes(tags, usedVariableDescriptors, resouceManager);

            File.WriteAllBytes(Path.Combine(pathToBin, _visuExpFilePath), DescriptionItemSerializer.Serialize(outputFileItems).ToArray());
        }

        internal IEnumerable<DescriptionItem> BuildInputOutputNodes(IEnumerable<DescriptionItem> tags, IEnumerable<IVariable> variableDescriptors,
            ICompilationResourcesManager resourceManager)
        {
            // NODE_KAT must be present in the template. SingleOrDefault also throws if it appears
            // more than once.
            var nodeCatalog = tags.GetNodes("NODE_KAT").SingleOrDefault()
                ?? throw new InvalidOperationException(string.Format(Resources.NodeNotFound, "NODE_KAT"));

            // A missing PROPERTIES or DESCRIPTORS node is created empty here. It joins the output
            // below only when at least one variable is present.
            var propertiesNode = tags.GetNodes("PROPERTIES").SingleOrDefault()
                ?? CreateDescriptionItem("PROPERTIES");

            var descriptorsNode = tags.GetNodes("DESCRIPTORS").SingleOrDefault()
                ?? CreateDescriptionItem("DESCRIPTORS");


            var inputVariables = variableDescriptors.ToList();
            // With no variables, the tags come back unchanged and neither created node is
            // appended.
            if (inputVariables.Count > 0)
            {
                // BuildInputs reaches the three sections by name through this lookup; any other
                // name throws NotSupportedException.
                BuildInputs(inputVariables,
                    name =>
                    {
                        switch (name)
                        {
                            case "NODE_KAT": return nodeCatalog;
                            case "DESCRIPTORS": return descriptorsNode;
                            case "PROPERTIES": return propertiesNode;
                            default: throw new System.NotSupportedException();
                        }
                    },
                    resourceManager);

                // The original tags are rechecked here. If the template had no PROPERTIES node,
                // the one created above, now filled, is appended.
                if (!tags.GetNodes("PROPERTIES").Any())
                {
                    tags = tags.Concat(new[] { propertiesNode });
                }

                if (!tags.GetNodes("DESCRIPTORS").Any())
                {
                    tags = tags.Concat(new[] { descriptorsNode });
                }
            }

            // The children added through nodeCatalog and the other nodes change the items inside
            // tags, so tags is returned, with any created PROPERTIES or DESCRIPTORS node appended.
            return tags;
        }

        /// <summary>
        /// Variables are numbered from zero in input order. The first variable yields NODE value
        /// IN0 and descriptor DES_IN0, plus VISU_IN0 if a new property is needed. The same index is
        /// what the resources manager records for that variable.
        /// </summary>
        private void BuildInputs(IEnumerable<IVariable> inputVariables, Func<string, DescriptionItem> getDescriptionItem,
            ICompilationResourcesManager resouceManager)
        {
            var variableIndex = 0;
            var descriptorsNode = getDescriptionItem("DESCRIPTORS");
            var nodeCatalog = getDescriptionItem("NODE_KAT");
            var propertiesNode = getDescriptionItem("PROPERTIES");

            foreach (var variable in inputVariables)
            {
                var dataItemFullName = "IN" + variableIndex;

                var variableType = variable.Type;
                var propertyNode = BuildPropertyNode(propertiesNode,
                    "VISU_" + dataItemFullName,
                    isInput: true,
                    variableType: variableType);

                var descriptorNode = CreateDescriptionItem("DESCRIPTOR", "DES_" + dataItemFullName)
                    .SetPropertyValue("M0x0D", _uidRepository.GetUidForVariable(variable.Id).ToString());
                descriptorsNode.Children.Add(descriptorNode);
                // The node refers to the property and the descriptor by their opening attributes.
                // A reused property therefore supplies its existing name, not VISU_ plus this
                // index.
                nodeCatalog.Children.Add(CreateNode(dataItemFullName, propertyNode.OpeningAttributes, descriptorNode.OpeningAttributes));

                resouceManager.AddVariableLinkToNodeInExpFile(variable.Id, _containerName, variableIndex);

                variableIndex++;
            }
        }

        /// <summary>
        /// Searches the existing PROPERTY children using the flags and the converted type name and
        /// size. A found node is returned as it is, so a property added for an earlier variable can
        /// serve a later one. Otherwise a new property named propertyName is added and returned.
        /// </summary>
        private static DescriptionItem BuildPropertyNode(DescriptionItem propertiesNode, string propertyName, bool isInput, VariableType variableType)
        {
            // The new property is added to this node's children, so any section other than
            // PROPERTIES is rejected.
            if (!string.Equals(propertiesNode.Tag, "PROPERTIES", StringComparison.Ordinal))
            {
                throw new InvalidOperationException();
            }

            // Type name and size describe the value together. UInt16 gives UNSIGNED with size 2,
            // UInt32 gives UNSIGNED with size 4, Enum gives ENUM with 1, and Float gives FLOAT
            // with 4. Any other type throws NotSupportedException, and the variables before it
            // stay added.
            var converted_variableType = ConvertVariableTypeName(variableType);
            var converted_size = ConvertVariableTypeSize(variableType);

            var propertyNode = propertiesNode.Children.FindPropertyNode(true, isInput, true, false, converted_variableType, converted_size);


            if (propertyNode != null)
            {
                return propertyNode;
            }

            // WRITE follows isInput, and BuildInputs always passes true, so new properties are
            // written as writable.
            var newPropertyNode = CreateDescriptionItem("PROPERTY", propertyName)
                .SetPropertyValue("READ", "YES")
                .SetPropertyValue("WRITE", isInput ? "YES" : "NO")
                .SetPropertyValue("OPERATIVE", "YES")
                .SetPropertyValue("KOMPLEX_TYPES", "NO")
                .SetPropertyValue("TYPE", converted_variableType)
                .SetPropertyValue("SIZE", converted_size.ToString());

            propertiesNode.Children.Add(newPropertyNode);

            return newPropertyNode;
        }

        private static DescriptionItem CreateNode(string parameterName, string propertyName, string descriptorName)
        {
            return CreateDescriptionItem("NODE")
                .SetPropertyValue("PROPERTY", propertyName)
                .SetPropertyValue("VALUE", parameterName)
                .SetPropertyValue("DESCRIPTOR", descriptorName);
        }

        /// <summary>
        /// Builds an item that has only a tag and an optional name in OpeningAttributes; the other
        /// two constructor arguments are passed as null.
        /// </summary>
        private static DescriptionItem CreateDescriptionItem(string tag, string openingAttribute = null)
        {
            return new DescriptionItem(tag, null, null) { OpeningAttributes = openingAttribute };
        }

        /// <summary>
        /// Accepts the same four types as ConvertVariableTypeSize; the two switches must stay in
        /// step.
        /// </summary>
        private static string ConvertVariableTypeName(VariableType variableType)
        {
            switch (variableType)
            {
                case VariableType.Enum:
                    return "ENUM";
                case VariableType.UInt16:
                    return "UNSIGNED";
                case VariableType.UInt32:
                    return "UNSIGNED";
                case VariableType.Float:
                    return "FLOAT";
                default: throw new System.NotSupportedException();
            }

        }

        private static int ConvertVariableTypeSize(VariableType variableType)
        {
            switch (variableType)
            {
                case VariableType.Enum:
                    return 1;
                case VariableType.UInt16:
                    return 2;
                case VariableType.UInt32:
                    return 4;
                case VariableType.Float:
                    return 4;
                default: throw new System.NotSupportedException();
            }

        }
    }
}
