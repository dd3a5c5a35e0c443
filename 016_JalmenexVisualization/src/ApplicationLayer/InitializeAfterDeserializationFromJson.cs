/*
 * Wraps another deserialize processor and finishes the objects it reads from a JSON file. After
 * the inner processor runs, the transitions on every loop's screen shapes are initialized against
 * the facade. Then each screen document gets the host's device description, a ModifiedService and
 * initialized control elements.
 */
using Nevron.Diagram;
using Jalmenex.ExternalInterfaces;
using Jalmenex.Visualization.Domain;
using System;
using System.Linq;
using Jalmenex.Visualization.Presenters;

namespace Jalmenex.Visualization.ApplicationLayer
{
    /// <summary>
    /// Команда, выполняющая десериализацию файла логики работы прибора в формате JSON
    /// </summary>
    public sealed class InitializeAfterDeserializationFromJson : IDeserializeCommandProcessor
    {
        private readonly IDeserializeCommandProcessor _commandProcessor;
        private readonly IVisualizationFacade _visualizationFacade;
        private readonly IHostContract _host;

        public InitializeAfterDeserializationFromJson(
            IDeserializeCommandProcessor commandProcessor,
            IVisualizationFacade visualizationFacade,
            IHostContract host)
        {
            _commandProcessor = commandProcessor ?? throw new ArgumentNullException(nameof(commandProcessor));
            _visualizationFacade = visualizationFacade ?? throw new ArgumentNullException(nameof(visualizationFacade));
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        public void Handle(DeserializeCommand command)
        {
            // The inner processor runs before any node is read, so the passes below see the tree
            // in the state it leaves.
            _commandProcessor.Handle(command);

            var list = command.VisualizationTree.TreeNodeDescriptions.GetAllTreeNodeDescriptions().ToList();
            foreach (var transitions in list.OfType<LoopViewModel>()
                         .SelectMany(item => item.GetDocument().ActiveLayer.Nodes.OfType<ScreenBaseShape>())
                         .Select(item => ((ScreenShapeProperty)item.ScreenProperty).Transitions))
            {
                transitions.InitializeAfterDeserialized(_visualizationFacade);
            }

            // The device description is fetched once and shared by all screen documents.
            var deviceDescription = _host.GetDeviceDescription();
            foreach (var screenDevice in list.OfType<ScreenViewModel>().Select(item => item.ScreenDevice))
            {
                screenDevice.ScreenDocument.SetDeviceDescription(deviceDescription);
                // The service is given two handlers: the screen device itself and the host's
                // modified-event handler.
                screenDevice.ScreenDocument.ServiceManager.AddService(new ModifiedService(screenDevice.ScreenDocument,
                    new IModifiedEventHandler[] { screenDevice, _host.GetModifiedEventHandler() }));

                foreach (var controlElement in screenDevice.ScreenDocument.ActiveLayer.Nodes.OfType<ControlElement>())
                {
                    // Control elements are initialized only after their document has its device
                    // description and service in place.
                    controlElement.InitializeAfterDeserialized(_host);
                }
            }
        }
    }
}
