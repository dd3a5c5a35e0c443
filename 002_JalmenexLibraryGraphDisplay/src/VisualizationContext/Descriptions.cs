using System.Drawing;

namespace VisualizationContext.Messages
{
    /// <summary>
    /// The device display as the host describes it to the visualization module.
    /// </summary>
    public class DisplayDescriptor(int height, int width, int codePage, string resourceVisualObjects,
                                   string additionalConfigurationFile, ushort visualizationFileModBusAddress = 0)
    {
        public int Height { get; } = height;
        public int Width { get; } = width;
        public int CodePage { get; } = codePage;
        public string ResourceVisualObjects { get; } = resourceVisualObjects;
        public string AdditionalConfigurationFile { get; } = additionalConfigurationFile;
        public ushort VisualizationFileModBusAddress { get; } = visualizationFileModBusAddress;
    }

    /// <summary>
    /// A screen display: it also has an image resources file, with its bus and device addresses.
    /// </summary>
    public sealed class ScreenDisplayDescriptor(int height, int width, int codePage, string resourceVisualObjects,
                                                string additionalConfigurationFile, ushort visualizationFileModBusAddress,
                                                ushort visualizationResourcesFileModBusAddress, uint visualizationResourcesFileAddress)
        : DisplayDescriptor(height, width, codePage, resourceVisualObjects, additionalConfigurationFile, visualizationFileModBusAddress)
    {
        public ushort VisualizationResourcesFileModBusAddress { get; } = visualizationResourcesFileModBusAddress;
        public uint VisualizationResourcesFileAddress { get; } = visualizationResourcesFileAddress;
    }

    /// <summary>
    /// A slots display.
    /// </summary>
    public sealed class SlotsDisplayDescriptor(int height, int width, int codePage, string resourceVisualObjects,
                                               string additionalConfigurationFile, ushort visualizationFileModBusAddress)
        : DisplayDescriptor(height, width, codePage, resourceVisualObjects, additionalConfigurationFile, visualizationFileModBusAddress);

    /// <summary>
    /// The screen tree: its nodes and the toolbar commands.
    /// </summary>
    public sealed class TreeDescription(IEnumerable<NodeDescription> nodeDescriptions, IEnumerable<CommandDescription> toolbarCommandDescriptions)
    {
        public IEnumerable<NodeDescription> NodeDescriptions { get; } = nodeDescriptions;
        public IEnumerable<CommandDescription> ToolbarCommandDescriptions { get; } = toolbarCommandDescriptions;
    }

    /// <summary>
    /// One tree node with its children, context menu and property grid object.
    /// </summary>
    public sealed class NodeDescription(Guid uniqueId, string text, Image image, string description, Guid parentUniqueId,
                                        IEnumerable<NodeDescription> children, IEnumerable<CommandDescription> contextMenuCommands,
                                        Guid defaultContextMenuCommandId, object propertiesViewModel)
    {
        public Guid UniqueId { get; } = uniqueId;
        public string Text { get; } = text;
        public Image Image { get; } = image;
        public string Description { get; } = description;
        public Guid ParentUniqueId { get; } = parentUniqueId;
        public IEnumerable<NodeDescription> Children { get; } = children;
        public IEnumerable<CommandDescription> ContextMenuCommands { get; } = contextMenuCommands;
        public Guid DefaultContextMenuCommandId { get; } = defaultContextMenuCommandId;
        public object PropertiesViewModel { get; } = propertiesViewModel;
    }

    /// <summary>
    /// A tree or toolbar command; the host runs it by its id.
    /// </summary>
    public sealed class CommandDescription(string text, string description, Image image, Guid commandUniqueid)
    {
        public string Text { get; } = text;
        public string Description { get; } = description;
        public Image Image { get; } = image;
        public Guid CommandUniqueid { get; } = commandUniqueid;
    }

    /// <summary>
    /// A group of the controls library.
    /// </summary>
    public sealed class LibraryGroupDescriptor(string name, Image image, Image smallImage, IEnumerable<LibraryElementDescriptor> children)
    {
        public string Name { get; } = name;
        public Image Image { get; } = image;
        public Image SmallImage { get; } = smallImage;
        public IEnumerable<LibraryElementDescriptor> Children { get; } = children;
    }

    /// <summary>
    /// A control of the library; the prototype is cloned when it is dropped on a screen.
    /// </summary>
    public sealed class LibraryElementDescriptor(Image iconImage, Image thumbnailImage, string libraryELementTitle,
                                                 string libraryElementDescription, ICloneable prototype)
    {
        public Image IconImage { get; } = iconImage;
        public Image ThumbnailImage { get; } = thumbnailImage;
        public string LibraryELementTitle { get; } = libraryELementTitle;
        public string LibraryElementDescription { get; } = libraryElementDescription;
        public ICloneable Prototype { get; } = prototype;
    }

    /// <summary>
    /// A built resource and the device address it is written to.
    /// </summary>
    public sealed class DeviceResource(int address, byte[] resource, string name)
    {
        public int Address { get; } = address;
        public byte[] Resource { get; } = resource;
        public string Name { get; } = name;
    }

    /// <summary>
    /// A variable that the built visualization reads, with the container and node it is linked to.
    /// </summary>
    public sealed class LinkToVariable(Guid variableUniqueId, string containerName, int nodeIndex)
    {
        public Guid VariableUniqueId { get; } = variableUniqueId;
        public string ContainerName { get; } = containerName;
        public int NodeIndex { get; } = nodeIndex;
    }

    /// <summary>
    /// The path of a bound property, segment by segment.
    /// </summary>
    public sealed class TargetPath(IEnumerable<string> segments)
    {
        public IEnumerable<string> Segments { get; } = segments;
    }

    /// <summary>
    /// A variable bound to a property of a control or a transition.
    /// </summary>
    public sealed class VariableLink(Guid variableUniqueId, Guid targetUniqueId, TargetPath targetPath, VariableBindingDirection direction)
    {
        public Guid VariableUniqueId { get; } = variableUniqueId;
        public Guid TargetUniqueId { get; } = targetUniqueId;
        public TargetPath TargetPath { get; } = targetPath;
        public VariableBindingDirection Direction { get; } = direction;
    }

    public enum VariableBindingDirection
    {
        Read,
        Write
    }

    /// <summary>
    /// The RAM the visualization takes its memory from. Sram and Kram are the host's names of
    /// System and External.
    /// </summary>
    public enum RamStorageType
    {
        System,
        External,
        DFblSlots,
        DRelaySlots,
        Sram = System,
        Kram = External
    }
}
