/*
 * Builds the screens manager presenter for the visualization tree, choosing its parts by the
 * container version of the host's device family. With common containers, the presenter gets a tree
 * built over the visualization facade and the copy-paste service. With version 2 containers, it
 * gets a separate tree type, and two event handlers are first registered on the event aggregator.
 * The caller receives each registration through a callback and so owns disposing it. Any other
 * version raises NotSupportedException.
 */
using System;
using CommandProcessor;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.ContainersVer2.Editor;
using Jalmenex.Visualization.Entities;
using Jalmenex.Visualization.Infrastructure.Adapters;
using Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Proxies;
using Jalmenex.Visualization.Views;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Infrastructure
{
    internal sealed class ScreensManagerPresenterFactory
    {
        public ScreensManagerPresenterFactory(IHostContract host, IVisualizationFacade visualizationFacade, IScreenCopyPasteService screenCopyPasteService, BaseVisualizationModuleFacade visualizationModuleFacade)
        {
            _host = host;
            _visualizationFacade = visualizationFacade;
            _screenCopyPasteService = screenCopyPasteService;
            _visualizationModuleFacade = visualizationModuleFacade;
        }

        internal IScreensManagerPresenter Create(VisualizationTreeView treeView, VisualizationModuleProxy visualizationModule, IEventAggregator eventAggregator, Action<IDisposable?> getEventHandlerRegistration)
        {
            // One tab finder is shared by the close-tabs service and, for version 2, by the event
            // handler.
            var findDocumentTabService = new FindDocumentTabService(_host);
            switch (_host.GetDeviceDescription().DeviceFamily.VersionContainers)
            {
                case ContainersVersionTypes.CommonContainers:
            
                    return new ScreensManagerPresenter(treeView, 
                        new VisualizationTree(_visualizationFacade, _screenCopyPasteService),
                        _visualizationModuleFacade, 
                        _host, new CloseDocumentTabsService(findDocumentTabService, _host));
                case ContainersVersionTypes.Containers2:
                    // Version 2 requires a non-empty module; an empty one raises
                    // InvalidOperationException.
                    if (visualizationModule!.IsEmpty())
                    {
                        throw new InvalidOperationException();
                    }

                    var visualizationTree = new Entities.ContainersVer2.VisualizationTree();

                    // Each registration's IDisposable goes to the callback so the caller can
                    // unregister the handler later; the host's variable handler is registered
                    // before the tree handler.
                    getEventHandlerRegistration(eventAggregator.RegisterHandler(_host.GetVariableEventHandler()));
                    // The same tree instance is given to this handler and to the presenter below,
                    // so both work on one tree object.
                    getEventHandlerRegistration(eventAggregator.RegisterHandler(new VisualizationEventHandler(visualizationTree, visualizationModule, findDocumentTabService,
                        new FindDocumentService(_host), _host)));

                    return new ScreensManagerPresenter(treeView, 
                        visualizationTree,
                        _visualizationModuleFacade,
                        _host, new ApplicationLayer.ContainersVer2.CloseDocumentTabsService(findDocumentTabService, _host));
            }

            throw new NotSupportedException();
        }

        private readonly IHostContract _host;
        private readonly IVisualizationFacade _visualizationFacade;
        private readonly IScreenCopyPasteService _screenCopyPasteService;
        private readonly BaseVisualizationModuleFacade _visualizationModuleFacade;
    }
}
