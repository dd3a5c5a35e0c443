/*
 * Builds the root of a device's container tree. It loads the linker and container description
 * files through the host, merges the linker items into the containers' items, and runs the
 * hidden-parameter selection by linker items and by in/out locations. Then each container's
 * description items, with stored values applied to a copy, become parameter catalogs. These
 * catalogs are registered in the shared catalog repository, wrapped in models under the root
 * model, and handed with the items to the returned RootNodeContainer. A password settings model is
 * appended after all containers.
 */
using System.Runtime.Serialization;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters;
using Jalmenex.ContainersVer2Module.Infrastructure.Details;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.Entities;
using Jalmenex.ContainersVer2Module.DomainLayer.Services;
using Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.TypeConverters;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.ProgrammableRelay.Containers;

namespace Jalmenex.ContainersVer2Module.Infrastructure;

/// <summary>
///   Фабрика, предназначеная для создания
///   <see cref="RootNodeContainer" />
/// </summary>
[Serializable]
public sealed class RootNodeContainerFactory : INodeContainerFactory
{
    /// <summary>
    /// Marked optional for serialization, so a serialized stream without this field deserializes
    /// with the field left at its default value.
    /// </summary>
    [field: OptionalField(VersionAdded = 1)]
    private Guid _deviceInstanceUId;
    private IParameterCatalogRepository _parameterCatalogRepository;
    private readonly UpdateDescriptorValuesService _updateDescriptorValuesService;
    private readonly IDescriptionItemSerializer _descriptionItemSerializer;

    public RootNodeContainerFactory(Guid deviceInstanceUId, IParameterCatalogRepository parameterCatalogRepository,
        IDescriptionItemSerializer descriptionItemSerializer)
    {
        _deviceInstanceUId = deviceInstanceUId;
        _parameterCatalogRepository =
            parameterCatalogRepository ?? throw new ArgumentNullException(nameof(parameterCatalogRepository));
        _descriptionItemSerializer = descriptionItemSerializer;
        // This service is created once per factory and reused by every CreateNodeContainer call.
        _updateDescriptorValuesService = new UpdateDescriptorValuesService(new FindDescriptorSectionService());
    }

    public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost host)
    {
        if (model == null) throw new ArgumentNullException(nameof(model));
        // The host must offer the parameters-container services; any other host type is rejected
        // before anything is loaded.
        if (host is not IParametersContainerModuleHost parametersContainerModuleHost)
        {
            throw new InvalidOperationException();
        }

        var deviceDescription = parametersContainerModuleHost.GetDeviceDescription(_deviceInstanceUId);

        var descriptionItemRepository = new DescriptionItemRepository(parametersContainerModuleHost,
            new DescriptionItemsReader(_descriptionItemSerializer));
        List<DescriptionItem> linkerDescriptionItems = descriptionItemRepository.LoadLinker().ToList();
        List<Container> containers = descriptionItemRepository.LoadAllContainers(_deviceInstanceUId).ToList();
        List<IReadOnlyCollection<DescriptionItem>> containersDescriptionItems =
            containers.Select(item => item.DescriptionItems).ToList();
        // This runs before anything reads the containers' items, so the loop and
        // ContainerNodesRepository both work on the collections this call received.
        _updateDescriptorValuesService.UpdateByLinkerDescriptionItems(linkerDescriptionItems, containersDescriptionItems);
        var containerNodesRepository = new ContainerNodesRepository(containersDescriptionItems);
        var linkerParameterIndexRepository = new LinkerParameterIndexRepository();

        // Union drops input and output descriptions that compare equal before they become
        // locations.
        var parameterLocations = deviceDescription.InputDescriptions.Union(deviceDescription.OutputDescriptions).Select(
            item => new ParameterLocation(item.ContainerName, item.ParameterId));

        var modelInfos = parametersContainerModuleHost.LoadStoreModels(_deviceInstanceUId);
        var containerModels = modelInfos.OfType<IContainerModel>().ToList();
        // This is a deferred query over containerModels that keeps only models with at least one
        // stored value.
        IEnumerable<string> storedContainerNames =
            containerModels.Where(item => item.GetValues().Any()).Select(item => item.ContainerName);

        var rootNodeContainer = new RootNodeContainer(model, _deviceInstanceUId,
            storedContainerNames, parametersContainerModuleHost, _descriptionItemSerializer);
        var logicContextAdapter = new LogicContextAdapter(_deviceInstanceUId, parametersContainerModuleHost);
        // The cast throws InvalidCastException if the device family is not a ContainersVer2System,
        // and the set compares names case-sensitively, unlike the lowercased lookup of stored
        // values below.
        var hiddenContainerNames = ((ContainersVer2System)deviceDescription.DeviceFamily).ContainerDescriptions
            .Where(item => item.Hidden)
            .Select(item => item.Name)
            .ToHashSet();

        IList<IModelInfo> modelChildren = model.GetModelChildren();

        var selectHiddenParametersService = new SelectHiddenParametersService(linkerParameterIndexRepository,
            new Jalmenex.ContainersVer2Module.DomainLayer.Services.FindNodeIndexService(), containerNodesRepository);

        // Both selections run on the shared linkerParameterIndexRepository before the loop, which
        // reads it for each container through LoadByContainerName.
        selectHiddenParametersService.SelectByLinker(linkerDescriptionItems);
        selectHiddenParametersService.SelectByInOutParameterLocations(parameterLocations);

        foreach (Container container in containers)
        {
            try
            {
                string containerName = container.DescriptionItems.GetContainerName();
                string containerNameAsLower = containerName.ToLowerInvariant();

                // Stored models are matched to the container by lowercased name, so "Relay1" and
                // "RELAY1" find each other.
                var descriptorNodeValues = containerModels.FirstOrDefault(item =>
                        string.Equals(item.ContainerName.ToLowerInvariant(), containerNameAsLower))
                    ?.GetValues();

                // Stored values are written into this clone rather than into
                // container.DescriptionItems.
                var containerDescriptionItems =
                    container.DescriptionItems.Clone(_descriptionItemSerializer).ToList();
                if (descriptorNodeValues != null) containerDescriptionItems.UpdateDescriptorNodeValues(descriptorNodeValues);
                
                IEnumerable<int> linkedParametersIds =
                    linkerParameterIndexRepository.LoadByContainerName(containerNameAsLower);
                var enumValueProvider =
                    new EnumValueProvider(containerDescriptionItems.GetStrings());

                List<DescriptionItem> containerNodesWithValue =
                    containerNodesRepository.GetNodesWithValueByContainerName(containerName).ToList();

                // SingleOrDefault throws if a container has more than one AUTOPARAM node; with
                // none, the start register stays 0 and the host is not asked.
                var autoParamItem = containerDescriptionItems.GetNodes("AUTOPARAM")
                    .SingleOrDefault();

                var autoParamSettings = AutoParamSettings.FromAutoParamDescriptionItem(autoParamItem);
                int startRegisterAddress = autoParamItem != null
                    ? parametersContainerModuleHost.CalculateStartModbusRegister(new AutoParamData(
                        autoParamSettings.StartModbusRegister, autoParamSettings.ExpOffset), _deviceInstanceUId)
                    : 0;

                var findDescriptorSectionService = new FindDescriptorSectionService();

                var notLinkedParameterSpecification =
                    new NotLinkedParameterSpecification(containerNodesWithValue, linkedParametersIds);

                var invisibleAttributeNotSetSpecification = new InvisibleAttributeNotSetSpecification(
                    containerDescriptionItems, findDescriptorSectionService);

                // The factory gets both rules as one, so a parameter must satisfy the not-linked
                // check and the invisible-attribute-not-set check together.
                var andSpecification = new AndSpecification(notLinkedParameterSpecification,
                    invisibleAttributeNotSetSpecification);

                var parameterCatalogFactory = new ParametersCatalogFactory(
                    containerDescriptionItems.GetNodes("PROPERTIES").GetItemWithChildren(),
                    containerDescriptionItems.GetNodes("DESCRIPTORS").GetItemWithChildren(),
                    findDescriptorSectionService, startRegisterAddress, andSpecification);

                List<ParametersCatalog> parametersCatalogs = parameterCatalogFactory.CreateCatalogWithParameters(
                    containerDescriptionItems.GetNodes("NODE_KAT"), new StringValueConverter(),
                    autoParamSettings).ToList();

                // Each top-level catalog is registered, followed by what GetAllNestedCatalogs
                // returns for it, all under this device's id.
                foreach (ParametersCatalog catalog in parametersCatalogs.SelectMany(item =>
                             new[] { item }.Concat(item.GetAllNestedCatalogs())))
                {
                    _parameterCatalogRepository.Add(catalog, _deviceInstanceUId);
                }

                bool isHidden = hiddenContainerNames.Contains(containerName);
                // CreateModels yields lazily, so models are built as this loop pulls them; only
                // the top-level models get the Hidden flag here, and nested ones hang under them
                // as children.
                foreach (ParametersCatalogModel parametersCatalogModel in CreateModels(parametersCatalogs,
                             enumValueProvider,
                             new ParametersListViewFactory(containerName, logicContextAdapter,
                                 parametersContainerModuleHost), host, model))
                {
                    parametersCatalogModel.Hidden = isHidden;
                    modelChildren.Add(parametersCatalogModel);
                }

                // The storage gets a separate clone of the container's items, not the one that
                // received stored values.
                rootNodeContainer.AddContainerStorage(
                    container.DescriptionItems.Clone(_descriptionItemSerializer), parametersCatalogs);
            }
            catch (Exception e)
            {
                // A failure in any one container is rethrown with its file name, a <br/> separator
                // and the message, keeping the original as inner exception; catalogs and children
                // added for earlier containers stay in place.
                throw new InvalidOperationException(container.FileName + "<br/>" + e.Message, e);
            }
        }

        // The password settings model is added after all container models.
        modelChildren.Add(new PasswordSettingsModel(new PasswordPresenter(parametersContainerModuleHost, model,
            new PasswordControlFactory()), model));
        return rootNodeContainer;
    }

    /// <summary>
    /// Recursively turns catalogs into models. Before a model is yielded, its nested catalogs
    /// become models with it as their parent and are attached to its own children, so the model
    /// tree mirrors the catalog nesting.
    /// </summary>
    private IEnumerable<ParametersCatalogModel> CreateModels(IEnumerable<ParametersCatalog> catalogs,
        IEnumValueProvider enumValueProvider, INodeContainerFactory nodeContainerFactory,
        IDeviceDescriptor deviceDescriptor, IModelInfo parent)
    {
        foreach (ParametersCatalog catalog in catalogs)
        {
            var parametersCatalogModel =
                new ParametersCatalogModel(enumValueProvider, nodeContainerFactory, deviceDescriptor,
                    _deviceInstanceUId, parent)
                {
                    Catalog = catalog,
                };

            IList<IModelInfo> modelInfos = parametersCatalogModel.GetModelChildren();

            foreach (ParametersCatalogModel model in CreateModels(catalog.GetNestedCatalogs(), enumValueProvider,
                         nodeContainerFactory, deviceDescriptor, parametersCatalogModel))
            {
                modelInfos.Add(model);
            }

            yield return parametersCatalogModel;
        }
    }
}
