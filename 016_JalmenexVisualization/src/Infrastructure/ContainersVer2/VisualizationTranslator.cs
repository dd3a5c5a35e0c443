/*
 * Converts data from the visualization context into tree-view node models, command view models,
 * library groups, storage types and display descriptors. Node conversion walks each description
 * depth-first. It records every created node in a caller-supplied dictionary keyed by unique id,
 * so that children can find their parent. Command conversion shares one
 * ExecuteTreeNodeCommandService, built on the wrapped command processor, across a whole batch.
 */
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.ContainersVer2;
using Jalmenex.Visualization.ApplicationLayer.ContainersVer2;
using Jalmenex.Visualization.Entities.ContainersVer2;
using Jalmenex.General;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using CommandResults=VisualizationContext.Messages.CommandResults;
using VisualizationContext.Messages;
using CommandProcessor;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Infrastructure.ContainersVer2
{
    using DisplayDescriptor = VisualizationContext.Messages.DisplayDescriptor;

    internal sealed class VisualizationTranslator
    {
        private readonly ICommandProcessor _visualizationModule;

        public VisualizationTranslator(ICommandProcessor visualizationModule)
        {
            _visualizationModule = visualizationModule;
        }

        public IEnumerable<ITreeNodeDescription> FromVisualizationContext(IEnumerable<NodeDescription> nodeDescriptions, IDictionary<Guid, ITreeNodeDescription> parents)
        {
            // The Select is lazy: nodes are converted and added to parents only as the result is
            // enumerated, so parents stays incomplete until then.
            return nodeDescriptions.Select(item => FromVisualizationContext(item, parents));
        }

        public IEnumerable<CommandViewModel> FromVisualizationContext(IEnumerable<CommandDescription> descriptions)
        {
            // One service instance is created per call and shared by every command in that batch.
            var executeCommandService = new ExecuteTreeNodeCommandService(_visualizationModule);
            return descriptions.Select(item => FromVisualizationContext(item, executeCommandService));
        }

        public static DisplayDescriptor GetDisplayDescriptor(DeviceDescription deviceDescription)
        {
            // Only a ContainersVer2System family with a GraphicsDisplay is supported; any other
            // combination throws NotSupportedException.
            if (deviceDescription.DeviceFamily is not ContainersVer2System deviceFamily 
                || deviceFamily.Display is not GraphicsDisplay containersDisplay
            )
            {
                throw new NotSupportedException( nameof(deviceDescription.DeviceFamily));
            }
            
            string visuConfigAddress = deviceFamily.VisuConfigAddress;
            
            switch (containersDisplay.GraphicsDisplayType)
            {
                case GraphicsDisplay.GraphicsType.Screen:
                    // A Screen display also needs the resources address and the address of the
                    // storage entry whose type is ScreenResources. With no such entry, the call
                    // throws NotSupportedException.
                    string visuResourcesAddress = deviceFamily.VisuResourcesAddress;
                    uint screenStorageResourcesAddress = (uint)(deviceDescription.Architecture.StorageDescriptions
                            .FirstOrDefault(item => item.StorageType == StorageType.ScreenResources) ??
                        throw new NotSupportedException(nameof(deviceFamily))).Address;
                    // Both addresses arrive as strings and go through ushort.Parse, so text such
                    // as "1024" becomes 1024. A non-numeric value throws FormatException, and one
                    // above 65535 throws OverflowException.
                    return new ScreenDisplayDescriptor(containersDisplay.Height, containersDisplay.Width,
                        containersDisplay.CodePage,
                        deviceFamily.ResourceVisualObjects, containersDisplay.AdditionalConfigurationFile,
                        ushort.Parse(visuConfigAddress), ushort.Parse(visuResourcesAddress), screenStorageResourcesAddress);
                case GraphicsDisplay.GraphicsType.Slots:
                    // A Slots display carries only the configuration address, with no resource
                    // addresses.
                    return new SlotsDisplayDescriptor(containersDisplay.Height, containersDisplay.Width,
                        containersDisplay.CodePage,
                        deviceFamily.ResourceVisualObjects, containersDisplay.AdditionalConfigurationFile,
                        ushort.Parse(visuConfigAddress));
                default:
                    throw new NotSupportedException();
            }
        }
        
        public static Jalmenex.ProgrammableRelay.StorageType FromVisualizationContext(RamStorageType storageType)
        {
            // Only the two slot storage kinds map across; any other RamStorageType throws
            // NotSupportedException.
            return storageType switch
            {
                RamStorageType.DFblSlots => StorageType.DFblSlots,
                RamStorageType.DRelaySlots => StorageType.DRelaySlots,
                _ => throw new NotSupportedException()
            };
        }
        
        public static IEnumerable<ILibraryGroupDescriptor> FromVisualizationContext(
            IEnumerable<LibraryGroupDescriptor> groupDescriptors)
        {
            // Each group and its children are projected lazily. A LibraryElement is built from
            // each child's images, title, description and prototype.
            return groupDescriptors.Select(group =>
                new LibraryGroup(
                    group.Name,
                    group.Image,
                    group.SmallImage,
                    group.Children.Select(item => new LibraryElement(item.IconImage, item.ThumbnailImage, item.LibraryELementTitle, item.LibraryElementDescription, item.Prototype))));
        }

        private ITreeNodeDescription FromVisualizationContext(NodeDescription nodeDescription, IDictionary<Guid, ITreeNodeDescription> parents)
        {
            // Parent is null when ParentUniqueId is Guid.Empty, or when no node with that id is in
            // parents yet.
            var result = new TreeNodeModel(nodeDescription.UniqueId, FromVisualizationContext(nodeDescription.ContextMenuCommands))
            {
                Text = nodeDescription.Text,
                Image = nodeDescription.Image,
                Parent = Equals(nodeDescription.ParentUniqueId, Guid.Empty) ? null : parents.TryGetValue(nodeDescription.ParentUniqueId, out ITreeNodeDescription? parent) ? parent : null,
                Description = nodeDescription.Description,
                DefaultContextMenuCommandId = nodeDescription.DefaultContextMenuCommandId,
                PropertiesViewModel = nodeDescription.PropertiesViewModel
            };
            
            // The node is registered before its children are converted, so each child's parent
            // lookup finds it. A repeated UniqueId makes Add throw ArgumentException.
            parents.Add(result.UniqueId, result);
            result.Children.AddRange(nodeDescription.Children.Select(item => FromVisualizationContext(item, parents)), convertSafe: false);

            return result;
        }

        private static CommandViewModel FromVisualizationContext(CommandDescription description, IExecuteTreeNodeCommandService executeTreeNodeCommandService)
        {
            // Wraps a TreeNodeCommand holding the command's unique id and the shared execution
            // service, together with the text, description and image.
            return new CommandViewModel(
                new TreeNodeCommand(description.CommandUniqueid, executeTreeNodeCommandService), 
                description.Text,
                description.Description,
                description.Image);
        }
    }
}
