/*
 * Plugs a parameter-catalog view into the host through MEF composition. The importing constructor
 * takes the host and event aggregator, registers an event handler and builds the description-item
 * serializer. CreateModel then wraps each device instance in a ParametersCatalogModel. One
 * ParameterCatalogRepository instance is handed both to the registered handler and to every
 * RootNodeContainerFactory the module creates. The registration handle is kept until
 * RemoveRegistration disposes it.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using CommandProcessor;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.DomainLayer;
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
using Jalmenex.ProgrammableRelay.ContainersVer2;

namespace Jalmenex.ContainersVer2Module;

[Export(typeof(IModule))]
[ExportMetadata("ModuleName", "ContainerParametersView")]
[ExportMetadata("Company", "Jalmenex-Moscow")]
public sealed class ContainerParametersModule : IModule, IModelFactory, IEventRegistrationRemover
{
    private readonly IParametersContainerModuleHost _host;
    private readonly IDisposable _eventRegistrationRemover;
    /// <summary>
    /// Created once per module, so the event handler and all models built by this module work
    /// against the same repository object.
    /// </summary>
    private readonly IParameterCatalogRepository _parameterCatalogRepo;
    private readonly IDescriptionItemSerializer _descriptionItemSerializer;

    [ImportingConstructor]
    public ContainerParametersModule([Import(typeof(IParametersContainerModuleHost))] IParametersContainerModuleHost host, [Import] IEventAggregator eventAggregator)
    {
        _host = host;
        _parameterCatalogRepo = new ParameterCatalogRepository();
        // The IDisposable returned by the registration is the only handle for unhooking the
        // handler later, which is why it is kept in a field.
        _eventRegistrationRemover = eventAggregator.RegisterHandler(new ContainersVer2Module.Infrastructure.Adapters.EventHandler(host, _parameterCatalogRepo));

        // The code page is read once, from the host's device description at construction time, and
        // every model built later shares this serializer.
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
        // The node container is built by the model itself, which receives this module's host.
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
        // Only DeviceInstanceInfo carries the DeviceUniqueId the factory needs, so any other
        // DeviceInfo, and null as well, raises InvalidOperationException.
        if (deviceInfo is not DeviceInstanceInfo deviceInstanceInfo)
        {
            throw new InvalidOperationException();
        }

        // The model starts with the empty enum provider, and its node containers come from a
        // RootNodeContainerFactory keyed by this device's id.
        return new ParametersCatalogModel(EmptyEnumValueProvider.Instance, new RootNodeContainerFactory(deviceInstanceInfo.DeviceUniqueId, _parameterCatalogRepo, _descriptionItemSerializer), _host, deviceInstanceInfo.DeviceUniqueId);
    }

    #endregion

    #region IEventRegistrationRemover Members

    public void RemoveRegistration()
    {
        _eventRegistrationRemover.Dispose();
    }

    #endregion
}
