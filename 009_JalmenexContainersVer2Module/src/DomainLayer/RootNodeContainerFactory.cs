/*
 * Builds the root container and its model tree from the host's link file and its container
 * template files. The link file is read first to find, per container, which parameter indexes are
 * input-linked. Each template is then parsed into catalogs, which become nested catalog models
 * under the root model, and its contents are registered with the root container. A password
 * settings model is added last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.Entities;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ContainersVer2Module.DomainLayer
{
    [Serializable]
    public sealed class RootNodeContainerFactory : INodeContainerFactory
    {
        public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost host)
        {
            if (model == null)
                throw new ArgumentNullException("model");
            var parametersHost = host as IParametersContainerModuleHost;
            if (parametersHost == null)
                throw new InvalidOperationException();
            // The link file is parsed once, before any template, because every template lookup
            // below uses its per-container index sets.
            var devicesTags = LoadDescriptionItems(parametersHost.GetLinkFileName());
            var inputLinkedIndexes = GetInputLinkedParameterIndexes(devicesTags);
            var modelContainer = new RootNodeContainer(model, parametersHost);
            var modelChildren = model.GetModelChildren();
            var supportedContainerTemplateFileNames = parametersHost.GetSupportedContainerTemplateFileNames();
            foreach (var supportedContainerFileName in supportedContainerTemplateFileNames)
            {
                try
                {
                    var descriptionItems = LoadDescriptionItems(supportedContainerFileName).ToList();
                    // Container names are lowercased to match the keys built by
                    // GetInputLinkedParameterIndexes.
                    var containerName = descriptionItems.GetContainerName().ToLowerInvariant();
                    IEnumerable<int> indexes;
                    // A container with no inbound links leaves indexes null, and that null is
                    // passed on to the catalog factory.
                    inputLinkedIndexes.TryGetValue(containerName, out indexes);
                    var enumValueProvider = new EnumValueProvider(descriptionItems.GetStrings());

                    var catalogs = new ParametersCatalogFactory(
                        descriptionItems.GetNodes("PROPERTIES").GetItemWithChildren(),
                        descriptionItems.GetNodes("DESCRIPTORS").GetItemWithChildren(), indexes)
                        .CreateCatalogWithParameters(descriptionItems.GetNodes("NODE_KAT")).ToList();

                    // Catalog models are attached directly under the root model, each carrying its
                    // own nested catalog models.
                    foreach (var newModel in CreateModels(catalogs, enumValueProvider, new ParametersListViewFactory(), host, model))
                    {
                        modelChildren.Add(newModel);
                    }
                    // The template file is read a second time here; the container storage gets
                    // this fresh parse together with the catalogs built above.
                    modelContainer.AddContainerStorage(supportedContainerFileName, LoadDescriptionItems(supportedContainerFileName), catalogs);
                }
                catch (InvalidOperationException e)
                {
                    // Only InvalidOperationException is wrapped, adding the file name and an HTML
                    // line break before the message; any other exception escapes without the file
                    // name.
                    throw new InvalidOperationException("Файл: " + supportedContainerFileName + "<br/>" + e.Message);
                }
            }
            // The password settings model is added after all template models, so it comes last
            // among the root's children.
            modelChildren.Add(new PasswordSettingsModel(new PasswordPresenter(parametersHost,
                model, new PasswordControlFactory()),
                model));
            return modelContainer;
        }

        /// <summary>
        /// Maps each lowercased container name to the parameter indexes that are link destinations,
        /// leaving out any index that has at least one link tagged PARAM.
        /// </summary>
        private static Dictionary<string, IEnumerable<int>> GetInputLinkedParameterIndexes(IEnumerable<DescriptionItem> linkFileTags)
        {
            var result = new Dictionary<string, IEnumerable<int>>();
            var devicesTags = linkFileTags.ToList();
            // Single throws unless the link file has exactly one LINKS node, and the same holds
            // for CONTAINERS.
            var links = devicesTags.GetNodes("LINKS").Single();
            // Each container property pair gives an id, used to find links targeting it, and a
            // name, used to group them; links are flattened to (name, (tag, index)).
            var devicesGroups = devicesTags.GetNodes("CONTAINERS")
                .Single()
                .GetAllPropertyValues()
                .SelectMany(
                    containerNames =>
                        links.GetContainerLinksAsDestination(containerNames.Item1)
                            .Select(linksCollection => new ValueTuple<string, ValueTuple<string, int>>(containerNames.Item2, linksCollection)))
                .GroupBy(link => link.Item1);
            foreach (var group in devicesGroups)
            {
                var containerName = group.Key.ToLowerInvariant();
                // For links ("PARAM", 5), ("X", 5) and ("X", 7), index 5 is dropped because one of
                // its links is PARAM, leaving [7]; names that differ only by case share a key, and
                // the later group overwrites the earlier one.
                result[containerName] =
                    group.Select(link => new ValueTuple<int, string>(link.Item2.Item2, link.Item2.Item1))
                        .GroupBy(item => item.Item1)
                        .Where(indexGroup => !indexGroup.Any(item1 => String.Equals(item1.Item2, "PARAM", StringComparison.InvariantCultureIgnoreCase)))
                        .Select(indexGroup => indexGroup.Key)
                        .ToList();
            }
            return result;
        }

        private static IEnumerable<DescriptionItem> LoadDescriptionItems(string fileName)
        {
            // The file stream is disposed as soon as the deserializer returns.
            using (var stream = File.OpenRead(fileName))
            {
                return DescriptionItemSerializer.Deserialze(stream);
            }
        }

        /// <summary>
        /// Lazily yields one catalog model per catalog, each already holding models for its nested
        /// catalogs built by recursion, with the current model as their parent.
        /// </summary>
        private static IEnumerable<IModelInfo> CreateModels(IEnumerable<ParametersCatalog> catalogs,
            IEnumValueProvider enumValueProvider, 
            INodeContainerFactory nodeContainerFactory,
            IModuleHost host,
            IModelInfo parent)
        {
            foreach (var catalog in catalogs)
            {
                var model = new ParametersCatalogModel(enumValueProvider, nodeContainerFactory, host, parent)
                {
                    Catalog = catalog
                };
                var modelChildren = model.GetModelChildren();
                foreach (var newModel in CreateModels(catalog.GetNestedCatalogs(), enumValueProvider, nodeContainerFactory, host, model))
                {
                    modelChildren.Add(newModel);
                }
                yield return model;
            }
        }
    }
}
