/*
 * Creates the module facade that matches a container version supplied by the caller. Common
 * containers get a default facade built from the visualization facade, the copy-paste service and
 * a service that reads the nodes to copy from the tree view. Version 2 containers get a graphic
 * adapter over the module proxy, the host, the event aggregator, a tree output adapter and the
 * file existence check.
 */
using System;
using Jalmenex.ExternalInterfaces;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Infrastructure.Adapters;
using Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200;
using Jalmenex.Visualization.Infrastructure.ContainersVer2;
using Jalmenex.Visualization.Infrastructure.Details.Series200;
using Jalmenex.Visualization.Proxies;
using Jalmenex.Visualization.Views;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Infrastructure
{
    internal sealed class VisualizationModuleFacadeFactory
    {
        public VisualizationModuleFacadeFactory(IHostContract host, IVisualizationFacade visualizationFacade,
            IScreenCopyPasteService screenCopyPasteService, ICheckFileExistenceService checkFileExistenceService)
        {
            // All four dependencies are required; a null one raises ArgumentNullException naming
            // it.
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _visualizationFacade = visualizationFacade ?? throw new ArgumentNullException(nameof(visualizationFacade));
            _screenCopyPasteService = screenCopyPasteService ?? throw new ArgumentNullException(nameof(screenCopyPasteService));
            _checkFileExistenceService = checkFileExistenceService ?? throw new ArgumentNullException(nameof(checkFileExistenceService));
        }

        public BaseVisualizationModuleFacade Create(int containersVersion, VisualizationTreeView treeView, VisualizationModuleProxy visualizationModule, CommandProcessor.IEventAggregator eventAggregator)
        {
            BaseVisualizationModuleFacade facade;

            switch (containersVersion)
            {
                case ContainersVersionTypes.CommonContainers:
                    // In this branch the tree view is used only by the copy service; the module
                    // proxy and the aggregator are not used.
                    facade = new DefaultVisualizationModuleFacade(_visualizationFacade, _screenCopyPasteService, new GetTreeNodesToCopyService(treeView));
                    break;
                case ContainersVersionTypes.Containers2:
                    // The host is passed a second time as ILibraryController, which is null when
                    // the host does not implement that interface.
                    facade = new GraphicVisualizationModuleAdapter(visualizationModule,
                        _host, _host as ILibraryController, eventAggregator,
                        new BuildTreeOutputAdapter(visualizationModule, _host), _checkFileExistenceService);
                    break;

                default:
                    // Other versions are rejected, and the exception message is the parameter name
                    // "containersVersion".
                    throw new NotSupportedException(nameof(containersVersion));
            }

            return facade;
        }

        private readonly IHostContract _host;
        private readonly IVisualizationFacade _visualizationFacade;
        private readonly IScreenCopyPasteService _screenCopyPasteService;
        private readonly ICheckFileExistenceService _checkFileExistenceService;
    }
}
