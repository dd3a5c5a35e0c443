/*
 * Builds the parameter list view for one container. The factory keeps the container name, relay
 * context adapter and parameter updater passed at construction. Each CreateNodeContainer call
 * wraps the given ParametersCatalogModel in a new ParameterListViewModel, using those stored
 * values, and returns a new ParameterListView over it.
 */
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.ContainersVer2Module.PresentationLayer;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using System;

namespace Jalmenex.ContainersVer2Module.Infrastructure
{
    public sealed class ParametersListViewFactory : INodeContainerFactory
    {
        private readonly IProgramRelayContextAdapter _programRelayContextAdapter;
        private readonly string _containerName;
        private readonly IContainerParameterUpdater _parameterValueUpdater;

        /// <summary>
        /// The argument named validator is stored as the parameter updater that each created view
        /// model receives.
        /// </summary>
        internal ParametersListViewFactory(
            string containerName,
            IProgramRelayContextAdapter programRelayContextAdapter,
            IContainerParameterUpdater validator)
        {
            _programRelayContextAdapter = programRelayContextAdapter;
            _containerName = containerName;
            _parameterValueUpdater = validator;
        }

        public INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost host)
        {
            var catalogModel = model as ParametersCatalogModel;
            // A model that is not a ParametersCatalogModel, including null, throws
            // InvalidOperationException before any view is built.
            if (!(model is ParametersCatalogModel))
            {
                throw new InvalidOperationException();
            }
            var listViewModel = new ParameterListViewModel(catalogModel, _containerName, _programRelayContextAdapter, _parameterValueUpdater);
            return new ParameterListView(listViewModel);
        }
    }
}
