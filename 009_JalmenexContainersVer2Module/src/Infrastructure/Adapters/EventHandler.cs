/*
 * Routes incoming events by their runtime type to private When overloads. For a
 * DeviceInstanceNumberChangedEvent it runs
 * ChangeParameterStartModbusRegisterService.ChangeByDeviceInstanceId for the event's device
 * instance, using a new service object each time.
 */
using CommandProcessor;
using Microsoft.CSharp.RuntimeBinder;
using Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ExternalInterfaces.Interfaces;
using ProgramRelayFbd.Messages.Events.DeviceSettings;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public sealed class EventHandler : IEventHandler
    {
        private readonly IParametersContainerModuleHost _host;
        private readonly IParameterCatalogRepository _parameterCatalogRepository;

        public EventHandler(IParametersContainerModuleHost host, IParameterCatalogRepository parameterCatalogRepository)
        {
            _host = host;
            _parameterCatalogRepository = parameterCatalogRepository;
        }

        public void Handle(Event ev)
        {
            try
            {
                // The dynamic call binds at run time. An event with no matching When overload
                // raises RuntimeBinderException, which is caught, so such events are ignored. A
                // RuntimeBinderException thrown inside a handler is swallowed the same way.
                When((dynamic)ev);
            }
            catch (RuntimeBinderException)
            {
            }
        }
        private void When(DeviceInstanceNumberChangedEvent ev)
        {
            var service = new ChangeParameterStartModbusRegisterService(_parameterCatalogRepository, _host);
            service.ChangeByDeviceInstanceId(ev.DeviceInstanceUId);
        }
    }
}
