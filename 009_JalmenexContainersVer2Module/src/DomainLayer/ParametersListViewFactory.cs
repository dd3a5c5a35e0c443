/*
 * Builds the list view for a parameter catalog model, pairing it with a view model that gets the
 * model and the parameters host.
 */
using System;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.ContainersVer2Module.PresentationLayer;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ContainersVer2Module.DomainLayer
{
    [Serializable]
    public sealed class ParametersListViewFactory : INodeContainerFactory
    {
        public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost host)
        {
            var itemModel = model as ParametersCatalogModel;
            if (!(model is ParametersCatalogModel))
                throw new InvalidOperationException();
            // The host is cast with as, so a host of another type reaches the view model as null
            // rather than throwing here.
            return new ParameterListView(new ParameterListViewModel(itemModel, host as IParametersContainerModuleHost));
        }
    }
}
