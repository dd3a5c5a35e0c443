/*
 * Converts visualization message descriptions into tree node models, command view models and a
 * display descriptor. Nodes are built depth-first, and each is registered in the caller's
 * dictionary by unique id before its children, so children can resolve their parent. Context-menu
 * commands are wrapped so they run through an execute service built on the injected command
 * processor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommandProcessor;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.ApplicationLayer.ContainersVer2;
using Jalmenex.Visualization.Domain.ContainersVer2;
using Jalmenex.Visualization.Domain;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Infrastructure.ContainersVer2
{
    internal sealed class VisualizationTreeTranslator
    {
        private readonly ICommandProcessor _visualizationModule;
        public VisualizationTreeTranslator(ICommandProcessor visualizationModule)
        {
            _visualizationModule = visualizationModule;
        }

        public IEnumerable<ITreeNodeDescription> From(
            IEnumerable<VisualizationContext.Messages.NodeDescription> nodeDescriptions,
            IDictionary<Guid, ITreeNodeDescription> parents)
        {
            // Deferred: each node is built and registered in parents only when the result is
            // enumerated.
            return nodeDescriptions.Select(item => From(item, parents));
        }

        public IEnumerable<CommandViewModel> From(
            IEnumerable<VisualizationContext.Messages.CommandDescription> descriptions)
        {
            // One execute service is created per call and shared by every command converted in
            // that call.
            var executeCommandService = new ExecuteTreeNodeCommandService(_visualizationModule);

            return descriptions.Select(item => From(item, executeCommandService));
        }

        public VisualizationContext.Messages.DisplayDescriptor GetDisplayDescriptor(
            [JetBrains.Annotations.NotNull]
                ContainersVer2System deviceFamily)
        {
            if (deviceFamily == null)
                throw new ArgumentNullException(nameof(deviceFamily));

            // Height, width and code page come from the display, but the configuration file needs
            // the display cast to GraphicsDisplay, so a display of any other type throws
            // InvalidCastException.
            var displayDescriptor = new VisualizationContext.Messages.DisplayDescriptor(
                deviceFamily.Display.Height,
                deviceFamily.Display.Width,
                deviceFamily.Display.CodePage,
                deviceFamily.ResourceVisualObjects,
                ((GraphicsDisplay)(object)deviceFamily.Display).AdditionalConfigurationFile);

            return displayDescriptor;
        }

        private ITreeNodeDescription From(
            VisualizationContext.Messages.NodeDescription nodeDescription,
            IDictionary<Guid, ITreeNodeDescription> parents)
        {
            // Guid.Empty as parent id marks a root; an id not yet in parents also yields a null
            // parent rather than an error.
            var model = new TreeNodeModel(
                nodeDescription.UniqueId, 
                From(nodeDescription.ContextMenuCommands))
            {
                Text = nodeDescription.Text,
                Image = nodeDescription.Image,
                Parent = Equals(nodeDescription.ParentUniqueId, Guid.Empty) 
                            ? null 
                            : (parents.TryGetValue(nodeDescription.ParentUniqueId, out var p) ? p : null),
                Description = nodeDescription.Description,
                DefaultContextMenuCommandId = nodeDescription.DefaultContextMenuCommandId,
                PropertiesViewModel = nodeDescription.PropertiesViewModel
            };

            // Registering before recursing lets each child find this node; a unique id already
            // present makes Add throw.
            parents.Add(
                model.UniqueId, 
                model);

            model.Children.AddRange(
                nodeDescription.Children.Select(item => From(item, parents)));

            return model;
        }

        private CommandViewModel From(
            VisualizationContext.Messages.CommandDescription description,
            IExecuteTreeNodeCommandService executeTreeNodeCommandService)
        {
            // The command id and the shared service form the TreeNodeCommand; text, description
            // and image pass straight to the view model.
            var commandViewModel = new CommandViewModel(
                new TreeNodeCommand(description.CommandUniqueid, executeTreeNodeCommandService),
                description.Text,
                description.Description,
                description.Image);

            return commandViewModel;
        }
    }
}
