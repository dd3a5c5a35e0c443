/*
 * Wraps another deserialize processor and finishes the objects it reads from a binary file. The
 * inner processor runs first. Then the transitions on every loop's screen shapes are initialized
 * against the facade. Last, each screen's device is initialized through a ScreenDeviceFactory
 * bound to the facade's host.
 */
using Jalmenex.Visualization.Domain;
using System;
using System.Linq;
using Jalmenex.Visualization.Factories;

namespace Jalmenex.Visualization.ApplicationLayer
{
    /// <summary>
    /// Команда, выполняющая десериализацию файла бинарной схемы.
    /// </summary>
    public sealed class InitializeAfterDeserializationFromBinary: IDeserializeCommandProcessor
    {
        private readonly IDeserializeCommandProcessor _commandProcessor;
        private readonly IVisualizationFacade _visualizationFacade;


        public InitializeAfterDeserializationFromBinary(
            IDeserializeCommandProcessor commandProcessor, 
            IVisualizationFacade visualizationFacade)
        {
            _commandProcessor = commandProcessor ?? throw new ArgumentNullException(nameof(commandProcessor));
            _visualizationFacade = visualizationFacade ?? throw new ArgumentNullException(nameof(visualizationFacade));
        }

        public void Handle(DeserializeCommand command)
        {
            _commandProcessor.Handle(command);

            // The tree is flattened once into a list, so both passes below read the same set of
            // nodes.
            var list = command.VisualizationTree
                .TreeNodeDescriptions
                .GetAllTreeNodeDescriptions()
                .ToList();

            foreach (var transitions in list.OfType<Presenters.LoopViewModel>()
                .SelectMany(item => item.GetDocument().ActiveLayer.Nodes.OfType<ScreenBaseShape>())
                .Select(item => ((ScreenShapeProperty)item.ScreenProperty).Transitions))
            {
                transitions.InitializeAfterDeserialized(_visualizationFacade);
            }
            

                // One factory instance serves all screens.
                var factory = new ScreenDeviceFactory(_visualizationFacade.Host);
            foreach (var screen in list.OfType<Presenters.ScreenViewModel>())
            {
                factory.InitializeDeviceAfterDeserialization(screen.ScreenDevice);
            }
        }
    }
}
