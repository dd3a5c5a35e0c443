/*
 * Builds the Ethernet settings node for a parameters catalog model. It creates an
 * EthernetSettingsPresenter from the model, host, logic context adapter, Ethernet container
 * repository and device description. It then gives the presenter the parameters selected as
 * visible for the model and wraps it in an EthernetSettingsView. One
 * SelectVisibleParametersService is created per factory and reused on every call.
 */
using System;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings;
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters.EthernetSettings;
using Jalmenex.ContainersVer2Module.Infrastructure.Details.Views;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Details.EthernetSetiings
{
    class EthernetSettingsNodeContainerFactory : INodeContainerFactory
    {
        private readonly ILogicContextAdapter _logicContextAdapter;
        private readonly SelectVisibleParametersService _selectVisibleParametersService;

        private readonly IEthernetContainerRepository _ethernetContainerRepo;

        internal EthernetSettingsNodeContainerFactory(ILogicContextAdapter logicContextAdapter, IEthernetContainerRepository ethernetContainerRepo)
        {
            _logicContextAdapter = logicContextAdapter;
            _ethernetContainerRepo = ethernetContainerRepo ?? throw new ArgumentNullException(nameof(ethernetContainerRepo));
            _selectVisibleParametersService = new SelectVisibleParametersService();
        }

        public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost host)
        {
            // Only ParametersCatalogModel is supported; any other model type throws
            // InvalidOperationException.
            if (!(model is ParametersCatalogModel settingsModel))
            {
                throw new InvalidOperationException();
            }
            // A host that is not an IParametersContainerModuleHost is passed on as null.
            var presenter = new EthernetSettingsPresenter(settingsModel,
                _logicContextAdapter,
                host as IParametersContainerModuleHost,
                _ethernetContainerRepo,
                host.GetDeviceDescription());
            // The visible parameters are passed to the presenter before EthernetSettingsView is
            // constructed from it.
            presenter.ShowParameters(_selectVisibleParametersService.SelectByDeviceDescription(settingsModel));
            return new EthernetSettingsView(presenter);
        }
    }
}
