using System.ComponentModel;
using System.Drawing;
using CommandProcessor;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using IHistoryService = Jalmenex.General.IHistoryService;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using VisualizationContext.Messages.CommandResults;
using VisualizationContext.Messages.Commands;

namespace Jalmenex.Visualization.Domain.ContainersVer2
{
    /// <summary>
    /// Runs a tree node command of the graphic module, and asks it whether it can.
    /// </summary>
    public interface IExecuteTreeNodeCommandService
    {
        void Execute(Guid commandUniqueId, IEnumerable<Guid> treeNodeUniqueIds);
        bool CanExecute(Guid commandUniqueId, IEnumerable<Guid> treeNodeUniqueIds);
    }

    internal sealed class ExecuteTreeNodeCommandService : IExecuteTreeNodeCommandService
    {
        private readonly ICommandProcessor _visualizationModule;

        public ExecuteTreeNodeCommandService(ICommandProcessor visualizationModule)
        {
            _visualizationModule = visualizationModule;
        }

        public void Execute(Guid commandUniqueId, IEnumerable<Guid> treeNodeUniqueIds)
            => _visualizationModule.Handle(new ExecuteNodeCommand(commandUniqueId, treeNodeUniqueIds.ToList())).ThrowIfCommandExecutedWithException();

        public bool CanExecute(Guid commandUniqueId, IEnumerable<Guid> treeNodeUniqueIds)
            => _visualizationModule.Handle(new GetCommandState(commandUniqueId, treeNodeUniqueIds.ToList()))
                .ThrowIfCommandExecutedWithException().As<GetCommandStateResult>().CanExecute;
    }

    /// <summary>
    /// A command of the graphic module's tree, known by its id.
    /// </summary>
    public sealed class TreeNodeCommand : ITreeNodeCommand
    {
        private readonly IExecuteTreeNodeCommandService _service;

        public TreeNodeCommand(Guid uniqueId, IExecuteTreeNodeCommandService service)
        {
            UniqueId = uniqueId;
            _service = service;
        }

        public Guid UniqueId { get; }

        public void Execute(Func<IEnumerable<ITreeNodeDescription>> getTargets)
            => _service.Execute(UniqueId, getTargets().Select(item => item.UniqueId));

        internal bool CanExecute(IEnumerable<ITreeNodeDescription> treeNodes)
            => _service.CanExecute(UniqueId, treeNodes.Select(item => item.UniqueId));
    }

    /// <summary>
    /// A node of the graphic module's tree, built from its NodeDescription.
    /// </summary>
    public sealed class TreeNodeModel : ITreeNodeDescription
    {
        private readonly List<ICommandDescription> _contextMenuCommands;

        public TreeNodeModel(Guid uniqueId, IEnumerable<ICommandDescription> contextMenuCommands)
        {
            UniqueId = uniqueId;
            _contextMenuCommands = contextMenuCommands.ToList();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Guid UniqueId { get; }
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
            }
        }
        private string _text;
        public Image Image { get; set; }
        public string Description { get; set; }
        public ITreeNodeDescription Parent { get; set; }
        public SourceList<ITreeNodeDescription> Children { get; } = new();
        BindingList<ITreeNodeDescription> ITreeNodeDescription.Children => Children;
        public Guid DefaultContextMenuCommandId { get; set; }
        public object PropertiesViewModel { get; set; }

        public IEnumerable<ICommandDescription> GetContextMenuCommands() => _contextMenuCommands;

        public ITreeNodeCommand GetDefaultCommand()
            => _contextMenuCommands.Select(item => item.Command).OfType<TreeNodeCommand>().FirstOrDefault(item => item.UniqueId == DefaultContextMenuCommandId);

        public bool CanMoveTo(ITreeNodeDescription parent, int position) => false;

        public void MoveTo(ITreeNodeDescription parent, int position) => throw new NotSupportedException();
    }

    /// <summary>
    /// Pastes into the graphic module's tree through its clipboard commands.
    /// </summary>
    internal sealed class TreeCopyPasteService : IScreenCopyPasteService
    {
        private readonly ICommandProcessor _visualizationModule;

        public TreeCopyPasteService(ICommandProcessor visualizationModule)
        {
            _visualizationModule = visualizationModule;
        }

        public void Copy(IEnumerable<ITreeNodeDescription> selectedScreens)
            => _visualizationModule.Handle(new CopyToClipboardCommand(selectedScreens.Select(item => item.UniqueId).ToList())).ThrowIfCommandExecutedWithException();

        public void PasteToGroup(ITreeNodeDescription groupNode, IVisualizationTree visualizationTree)
            => _visualizationModule.Handle(new PasteFromClipboardCommand(new[] { groupNode.UniqueId })).ThrowIfCommandExecutedWithException();

        public bool CanPaste() => true;

        public ITreeNodeDescription SelectGroupForPaste(IEnumerable<ITreeNodeDescription> selected) => selected.FirstOrDefault();
    }

    /// <summary>
    /// A group of the component library the graphic module offers.
    /// </summary>
    public sealed class LibraryGroup : ILibraryGroupDescriptor
    {
        private readonly List<ILibraryElementDescriptor> _children;

        public LibraryGroup(string name, Image image, Image smallImage, IEnumerable<ILibraryElementDescriptor> children)
        {
            Name = name;
            Image = LibraryElement.ToBitmap(image);
            SmallImage = LibraryElement.ToBitmap(smallImage);
            _children = children.ToList();
        }

        public string Name { get; }
        public Bitmap Image { get; }
        public Bitmap SmallImage { get; }
        public IEnumerable<ILibraryElementDescriptor> GetChildren() => _children;
    }

    public sealed class LibraryElement : ILibraryElementDescriptor
    {
        public LibraryElement(Image iconImage, Image thumbnailImage, string title, string description, ICloneable prototype)
        {
            IconImage = ToBitmap(iconImage);
            ThumbnailImage = ToBitmap(thumbnailImage);
            LibraryELementTitle = title;
            LibraryElementDescription = description;
            Prototype = prototype;
        }

        public Bitmap IconImage { get; }
        public Bitmap ThumbnailImage { get; }
        public string LibraryELementTitle { get; }
        public string LibraryElementDescription { get; }
        public ICloneable Prototype { get; }

        internal static Bitmap ToBitmap(Image image) => image as Bitmap ?? (image == null ? null : new Bitmap(image));
    }
}

namespace Jalmenex.Visualization.Domain.ContainersVer2.Editor
{
    /// <summary>
    /// A screen open in the graphic module's editor: its title, undo history and selected element.
    /// </summary>
    public sealed class Document : IDocument
    {
        private readonly IHistoryService _historyService;

        public Document(Guid uniqueId, IHistoryService historyService, string title)
        {
            UniqueId = uniqueId;
            _historyService = historyService;
            Title = title;
        }

        public Guid UniqueId { get; }
        public string Title { get; set; }
        public bool IsModified { get; set; }
        public ElementProperty SelectedElementProperty { get; set; }
        public string GetTooltipDocument() => Title;
        public IHistoryService GetHistoryService() => _historyService;
        public IEnumerable<TNode> GetNodes<TNode>() => Enumerable.Empty<TNode>();
    }

    /// <summary>
    /// The property object of the element selected in the editor, with its title.
    /// </summary>
    public sealed class ElementProperty : ISelectableElement
    {
        public ElementProperty(object property, string title, Guid elementUniqueId)
        {
            Property = property;
            Title = title;
            ElementUniqueId = elementUniqueId;
        }

        public object Property { get; }
        public string Title { get; }
        public Guid ElementUniqueId { get; }

        public ElementProperty ChangeTitle(string title) => new(Property, title, ElementUniqueId);

        public object GetSelectableElementProperty() => Property;

        public override string ToString() => Title;
    }

    public interface IFindDocumentService
    {
        Document FindByDocumentId(Guid documentUniqueId);
        Document FindBySelectedElementId(Guid elementUniqueId);
    }

    /// <summary>
    /// Finds the editor documents among the host's open tabs.
    /// </summary>
    internal sealed class FindDocumentService : IFindDocumentService
    {
        private readonly IHostContract _host;

        public FindDocumentService(IHostContract host)
        {
            _host = host;
        }

        private IEnumerable<Document> Documents()
            => _host.GetDocumentTabs().Select(tab => tab.Client).OfType<IViewPanel>()
                .SelectMany(panel => panel.GetAllViews()).Select(view => view?.Document).OfType<Document>();

        public Document FindByDocumentId(Guid documentUniqueId) => Documents().FirstOrDefault(item => item.UniqueId == documentUniqueId);

        public Document FindBySelectedElementId(Guid elementUniqueId)
            => Documents().FirstOrDefault(item => item.SelectedElementProperty?.ElementUniqueId == elementUniqueId);
    }
}

namespace Jalmenex.Visualization.ApplicationLayer.ContainersVer2
{
    /// <summary>
    /// Undo and redo of one editor document, done by the graphic module.
    /// </summary>
    public sealed class HistoryService : IHistoryService
    {
        private readonly ICommandProcessor _visualizationModule;
        private readonly Guid _documentUniqueId;

        public HistoryService(ICommandProcessor visualizationModule, Guid documentUniqueId)
        {
            _visualizationModule = visualizationModule;
            _documentUniqueId = documentUniqueId;
        }

        public bool CanUndo { get; private set; }
        public bool CanRedo { get; private set; }

        public void Undo() => _visualizationModule.Handle(new UndoCommand(_documentUniqueId)).ThrowIfCommandExecutedWithException();
        public void Redo() => _visualizationModule.Handle(new RedoCommand(_documentUniqueId)).ThrowIfCommandExecutedWithException();
        public void EnableUndo() => CanUndo = true;
        public void DisableUndo() => CanUndo = false;
        public void EnableRedo() => CanRedo = true;
        public void DisableRedo() => CanRedo = false;
    }
}

namespace Jalmenex.Visualization.Domain.ContainersVer2.LoopAggregate
{
    /// <summary>
    /// The compile step of a graphic display: the module's tree is built, its variables are
    /// linked, and its resources are written to the containers at their addresses.
    /// </summary>
    internal sealed class WriteFilesToContainers
    {
        private readonly Entities.ContainersVer2.IBuildTreeOutputAdapter _buildTreeAdapter;
        private readonly ExternalInterfaces.Interfaces.IVisualizationBuilderFacade _builderFacade;

        public WriteFilesToContainers(Entities.ContainersVer2.IBuildTreeOutputAdapter buildTreeAdapter, ExternalInterfaces.Interfaces.IVisualizationBuilderFacade builderFacade)
        {
            _buildTreeAdapter = buildTreeAdapter;
            _builderFacade = builderFacade;
        }

        internal int Write(IDataWriter stream, int address)
        {
            foreach (var resource in _buildTreeAdapter.BuildTree(_builderFacade))
            {
                stream.SeekPositionFromBegin(resource.Address);
                stream.Write(resource.Data.ToArray());
            }
            return address;
        }
    }
}

namespace Jalmenex.Visualization.Entities.ContainersVer2
{
    /// <summary>
    /// Builds the graphic module's tree for the compiler: links its variables and returns its resources.
    /// </summary>
    public interface IBuildTreeOutputAdapter
    {
        IEnumerable<ResourceRecord> BuildTree(ExternalInterfaces.Interfaces.IVisualizationBuilderFacade builderFacade);
    }
}

namespace Jalmenex.Visualization.Entities.ContainersVer2
{
    /// <summary>
    /// The screens tree of a graphic display: the graphic module fills it (LoadDefaultTree,
    /// DeserializeGraphicCommandProcessor) and keeps it, so it is not saved or loaded here.
    /// </summary>
    public sealed class VisualizationTree : IVisualizationTree
    {
        public ICollection<ITreeNodeDescription> SelectedNodeDescriptions { get; set; } = new List<ITreeNodeDescription>();

        public BindingList<ITreeNodeDescription> TreeNodeDescriptions { get; } = new SourceList<ITreeNodeDescription>();

        public List<ICommandDescription> ToolbarCommands { get; } = new();

        public IEnumerable<ICommandDescription> GetToolbarCommands() => ToolbarCommands;

        public void LoadDefaultTree() => throw new NotSupportedException();

        public IEnumerable<byte> Serialize() => throw new NotSupportedException();

        public void Deserialize(IEnumerable<byte> data, System.Runtime.Serialization.ISurrogateSelector surrogateSelector) => throw new NotSupportedException();

        public void ShowDefaultPage()
        {
        }
    }
}

namespace Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2
{
    /// <summary>
    /// The compiled form of a graphic display: writing it runs WriteFilesToContainers.
    /// </summary>
    internal sealed class GraphicVisualObject : IVisualObject
    {
        private readonly Domain.ContainersVer2.LoopAggregate.WriteFilesToContainers _writeFilesToContainers;

        public GraphicVisualObject(Domain.ContainersVer2.LoopAggregate.WriteFilesToContainers writeFilesToContainers)
        {
            _writeFilesToContainers = writeFilesToContainers;
        }

        public int BuildToMemory(IDataWriter stream, int address) => _writeFilesToContainers.Write(stream, address);
    }
}

namespace Jalmenex.Visualization.Proxies
{
    /// <summary>
    /// The graphic displays' module: part 002's VisualizationCommandProcessor, which 002's
    /// composition root creates for a ContainersVer2 device. A Series200 device has no module:
    /// IsEmpty is true and every command is unhandled.
    /// </summary>
    public sealed class VisualizationModuleProxy : ICommandProcessor, IDisposable
    {
        private readonly ICommandProcessor _module;

        public VisualizationModuleProxy(DeviceDescription deviceDescription)
        {
            if (deviceDescription.DeviceFamily.VersionContainers == ContainersVersionTypes.Containers2)
                _module = LibraryGraphDisplay.VisualizationAdapter.CreateCommandProcessor();
        }

        public bool IsEmpty() => _module == null;

        public CommandResult Handle(Command command)
            => _module?.Handle(command) ?? throw new UnhandledCommandException(command);

        public void Dispose() => (_module as IDisposable)?.Dispose();
    }
}

namespace Jalmenex.Visualization
{
    /// <summary>
    /// DeviceFamily.VersionContainers: the Series200 containers and the graphic displays' ones.
    /// </summary>
    internal static class ContainersVersionTypes
    {
        public const int CommonContainers = 1;
        public const int Containers2 = 2;
    }

    internal static class VisualizationTreeExtensions
    {
        /// <summary>
        /// A node of the graphic module's tree by its id.
        /// </summary>
        internal static Domain.ContainersVer2.TreeNodeModel FindByUniqueId(this IVisualizationTree tree, Guid uniqueId)
            => tree.TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<Domain.ContainersVer2.TreeNodeModel>().FirstOrDefault(item => item.UniqueId == uniqueId);

        /// <summary>
        /// Adds the items one by one, each telling the list's listeners.
        /// </summary>
        internal static void AddRange<T>(this BindingList<T> list, IEnumerable<T> items) => list.AddRange(items, silent: false);
    }
}

namespace Jalmenex.Visualization.Infrastructure.ContainersVer2
{
    internal static class BindingListExtensions
    {
        /// <summary>
        /// The items are added one by one, each telling the list's listeners: a SourceList keeps its
        /// original items only from them (a silent add would leave a removal nothing to remove).
        /// </summary>
        internal static void AddRange<T>(this BindingList<T> list, IEnumerable<T> items, bool convertSafe)
            => Jalmenex.Visualization.BindingListExtensions.AddRange(list, items, silent: false);
    }
}

namespace Jalmenex.Visualization.ApplicationLayer
{
    /// <summary>
    /// Reads a drop on the screens tree: the dragged node, its new parent and the place there.
    /// Copy drops before the target, Link copies (not supported), Move puts it into the target.
    /// </summary>
    internal sealed class ExtractDropInfoService : IExtractDropInfoService
    {
        public bool HasCopyDropEffect(NLightUIItemDragDropEventArgs e)
            => ((System.Windows.Forms.DragDropEffects)e.Effect & System.Windows.Forms.DragDropEffects.Link) != 0;

        public (NTreeNode TreeNode, NTreeNode NewParent, int Position) FromDragDropEventArgs(NLightUIItemDragDropEventArgs e)
        {
            var node = (NTreeNode)e.Item;
            var target = (NTreeNode)e.DragOverItem;
            if (((System.Windows.Forms.DragDropEffects)e.Effect & System.Windows.Forms.DragDropEffects.Copy) != 0)
                return (node, (NTreeNode)target.Parent, ((VisualizationTreeView)target.Host).GetDropTargetIndex(target, e.MousePosition));
            return (node, target, target.Nodes.Count);
        }
    }
}
