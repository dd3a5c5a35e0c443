/*
 * Builds the Ethernet-settings view for one device instance. CreateModel loads the Ethernet
 * container's description items and updates their descriptor values from the linker items. It
 * reads the visible and unchangeable parameter ids from the device family's Ethernet interface
 * description. It then passes the container's PROPERTIES, DESCRIPTORS and NODE_KAT nodes to
 * ParametersCatalogFactory. The single resulting catalog becomes a ParametersCatalogModel whose
 * node containers come from EthernetSettingsNodeContainerFactory. If the container has no items or
 * yields no catalog, a hidden model over an empty repository is returned instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using CommandProcessor;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.ContainersVer2Module.Infrastructure;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters.EthernetSettings;
using Jalmenex.ContainersVer2Module.Infrastructure.Details;
using Jalmenex.ContainersVer2Module.Infrastructure.Details.EthernetSetiings;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.BoundaryObjects;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.TypeConverters;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;

namespace Jalmenex.ContainersVer2Module;

[Export(typeof(IModule))]
[ExportMetadata("ModuleName", "EthernetView")]
[ExportMetadata("Company", "Jalmenex-Moscow")]
public sealed class EthernetModule : IModule, IModelFactory
{
    private readonly IParametersContainerModuleHost _host;
    private readonly IDescriptionItemSerializer _descriptionItemSerializer;

    [ImportingConstructor]
    public EthernetModule([Import(typeof(IParametersContainerModuleHost))] IParametersContainerModuleHost host, [Import] IEventAggregator eventAggregator)
    {
        _host = host ?? throw new ArgumentNullException("host");
        // The serializer's code page comes from the host's parameterless device description, read
        // once at construction.
        _descriptionItemSerializer = new DescriptionItemSerializer { CodePage = _host.GetDeviceDescription().CodePage };
    }

    #region IModule Members

    public void Initialize(IModuleHost host)
    {
    }

    #endregion

    #region IModelFactory Members

    public INodeContainer CreateNodeContainer(IModelInfo model)
    {
        if (model == null)
            throw new ArgumentNullException("model");
        return model.CreateNodeContainer(this._host);
    }

    public string GetTypeName()
    {
        throw new NotSupportedException();
    }

    public Image GetIcon()
    {
        throw new NotSupportedException();
    }

    public IModelInfo CreateModel(DeviceInfo deviceInfo)
    {
        // Any argument that is not a DeviceInstanceInfo, including null, raises
        // InvalidOperationException.
        if (deviceInfo is not DeviceInstanceInfo deviceInstanceInfo)
        {
            throw new InvalidOperationException();
        }

        var logicContextProcessor = new LogicContextAdapter(deviceInstanceInfo.DeviceUniqueId, _host);
        // Unlike the constructor, this looks up the description of this particular device.
        var dev = _host.GetDeviceDescription(deviceInstanceInfo.DeviceUniqueId);
        var repo = new DescriptionItemRepository(_host, new DescriptionItemsReader(_descriptionItemSerializer));

        // The list is materialized once. That same list object goes first to the descriptor update
        // and then to EthernetContainerRepository.
        var ethernetDescriptionItems = repo.LoadEthernetContainer(deviceInstanceInfo.DeviceUniqueId).ToList();
        if (!ethernetDescriptionItems.Any())
        {
            // With no Ethernet items the method returns before it reads the linker or the
            // interface description. Such devices therefore never reach the exception in
            // GetEthernetDescription.
            return CreateEmptyCatalogModel(logicContextProcessor, deviceInstanceInfo.DeviceUniqueId, _host);
        }

        // One instance is shared by the update service, the visibility specification and the
        // catalog factory.
        var processingDescriptorSection = new FindDescriptorSectionService();

        var linkerDescriptionItems = repo.LoadLinker().ToList();
        var updateDescriptorsService = new UpdateDescriptorValuesService(processingDescriptorSection);
        // The update service takes a list of item groups; here the Ethernet items form the only
        // group.
        updateDescriptorsService.UpdateByLinkerDescriptionItems(linkerDescriptionItems, new List<List<DescriptionItem>>(new[] { ethernetDescriptionItems }));

        // Throws InvalidOperationException when the family lists no Ethernet interface
        // description, and also when it lists more than one.
        var ethDescriptor = GetEthernetDescription(dev);
        // ToList forces the id parsing now, so a malformed id in the description throws here
        // rather than deep inside the catalog building.
        var visibleParameters = GetVisibleParameters(ethDescriptor).ToList();
        var unchangeableParameters = GetUnchangeableParameters(ethDescriptor).ToList();

        var parametersContainer = new EthernetContainerRepository(ethernetDescriptionItems, deviceInstanceInfo.DeviceUniqueId, _host,
            _descriptionItemSerializer, unchangeableParameters);

        // The start Modbus register is read before Load, and it is passed to the catalog factory.
        var modbusRegister = parametersContainer.GetStartModbusRegister();
        var ethernetContainerDescriptionItems = parametersContainer.Load().ToList();

        var containerSpecification = new VisibleParameterListSpecification(ethernetContainerDescriptionItems, processingDescriptorSection, visibleParameters);

        var parameterCatalogFactory = new ParametersCatalogFactory(
            ethernetContainerDescriptionItems.GetNodes("PROPERTIES").GetItemWithChildren(),
            ethernetContainerDescriptionItems.GetNodes("DESCRIPTORS").GetItemWithChildren(),
            processingDescriptorSection, modbusRegister, containerSpecification);

        var autoParamSettings = parametersContainer.GetAutoParamSettings();
        var catalogs = parameterCatalogFactory.CreateCatalogWithParameters(ethernetContainerDescriptionItems.GetNodes("NODE_KAT"),
            new StringValueConverter(), autoParamSettings, new VisibleParameterComparer(visibleParameters));

        // With no catalog, SingleOrDefault gives null and a hidden empty model is returned; with
        // more than one catalog it throws InvalidOperationException.
        var catalog = catalogs.SingleOrDefault();

        if (catalog == null)
        {
            return CreateEmptyCatalogModel(logicContextProcessor, deviceInstanceInfo.DeviceUniqueId, _host);
        }

        // Enum values shown in the view come from the strings section of the loaded container
        // items.
        return new ParametersCatalogModel(new EnumValueProvider(ethernetContainerDescriptionItems.GetStrings()),
            new EthernetSettingsNodeContainerFactory(logicContextProcessor, parametersContainer),
            _host, deviceInstanceInfo.DeviceUniqueId) { Catalog = catalog };
    }

    /// <summary>
    /// Builds a model hidden from the view, backed by a repository with no items and no
    /// unchangeable ids. Both callers pass _host, so the repository and the model use the same
    /// host.
    /// </summary>
    private ParametersCatalogModel CreateEmptyCatalogModel(ILogicContextAdapter logicContextProcessor, Guid deviceInstanceUId, IParametersContainerModuleHost host)
    {
        return new ParametersCatalogModel(EmptyEnumValueProvider.Instance, new EthernetSettingsNodeContainerFactory(logicContextProcessor,
            new EthernetContainerRepository(Enumerable.Empty<DescriptionItem>(), deviceInstanceUId, host, _descriptionItemSerializer,
                Array.Empty<int>())), _host,
            deviceInstanceUId) { Hidden = true };
    }

    private static EthernetInterfaceDescription GetEthernetDescription(DeviceDescription deviceDescription)
    {
        // Casting through object lets the compiler accept a conversion between unrelated static
        // types. At run time, a family of any other type throws InvalidCastException.
        return ((ContainersVer2System)(object)deviceDescription.DeviceFamily).DeviceInterfaces
            .OfType<EthernetInterfaceDescription>().SingleOrDefault() ?? throw new InvalidOperationException();
    }

    private static IEnumerable<int> GetVisibleParameters(EthernetInterfaceDescription ethernetDescription)
    {
        var converter = TypeDescriptor.GetConverter(typeof(int));
        // Comma, semicolon and space are all separators, and empty pieces are dropped: "1, 2;5"
        // gives 1, 2, 5. Conversion runs lazily, when the sequence is enumerated.
        return ethernetDescription.Parameters.Split(new[] { ",", ";", " " }, StringSplitOptions.RemoveEmptyEntries)
            .Select(item => (int) converter.ConvertFrom(item));
    }

    private static IEnumerable<int> GetUnchangeableParameters(EthernetInterfaceDescription ethernetDescription)
    {
        var converter = TypeDescriptor.GetConverter(typeof(int));
        // A null UnchangeableParameters string yields an empty sequence, so every parameter stays
        // changeable.
        return ethernetDescription.UnchangeableParameters?.Split(new[] { ",", ";", " " }, StringSplitOptions.RemoveEmptyEntries)
                   .Select(item => (int)converter.ConvertFrom(item))
               ?? Enumerable.Empty<int>();
    }

    #endregion
}
