using CommandProcessor;

namespace VisualizationContext.Messages.Commands
{
    /// <summary>
    /// Creates the default tree for the display. Host answers the module's own commands
    /// (variables, editors, warnings); the module publishes its events through EventAggregator.
    /// </summary>
    public sealed class LoadDefaultTreeCommand(DisplayDescriptor displayDescriptor, ICommandProcessor host, IEventAggregator eventAggregator,
                                               string devicePackageLocation, string imagePackagePath) : Command
    {
        /// <summary>
        /// Every argument is stored as given. Null is not rejected here.
        /// </summary>
        public DisplayDescriptor DisplayDescriptor { get; } = displayDescriptor;
        public ICommandProcessor Host { get; } = host;
        public IEventAggregator EventAggregator { get; } = eventAggregator;
        public string DevicePackageLocation { get; } = devicePackageLocation;
        public string ImagePackagePath { get; } = imagePackagePath;
    }

    /// <summary>
    /// Loads a saved tree; otherwise as LoadDefaultTreeCommand.
    /// </summary>
    public sealed class DeserializeCommand(byte[] data, DisplayDescriptor displayDescriptor, string devicePackageLocation, ICommandProcessor host,
                                           IEventAggregator eventAggregator, string imagePackagePath) : Command
    {
        /// <summary>
        /// The argument order differs from LoadDefaultTreeCommand: devicePackageLocation comes
        /// before host here. A positional call copied between the two commands would put values in
        /// the wrong slots.
        /// </summary>
        public byte[] Data { get; } = data;
        public DisplayDescriptor DisplayDescriptor { get; } = displayDescriptor;
        public string DevicePackageLocation { get; } = devicePackageLocation;
        public ICommandProcessor Host { get; } = host;
        public IEventAggregator EventAggregator { get; } = eventAggregator;
        public string ImagePackagePath { get; } = imagePackagePath;
    }

    /// <summary>
    /// Carries no data. The answer comes back as SerializeResult.
    /// </summary>
    public sealed class SerializeCommand : Command
    {
    }

    /// <summary>
    /// Carries no data. The answer comes back as BuildResult, with the device resources and
    /// variable links.
    /// </summary>
    public sealed class BuildCommand : Command
    {
    }

    /// <summary>
    /// Carries no data. The answer comes back as GetAllocatedMemorySizeResult.
    /// </summary>
    public sealed class GetAllocatedMemorySizeCommand : Command
    {
    }

    /// <summary>
    /// Asks whether a tree command can run on the nodes.
    /// </summary>
    public sealed class GetCommandState(Guid commandUniqueId, IEnumerable<Guid> nodeUniqueIds) : Command
    {
        public Guid CommandUniqueId { get; } = commandUniqueId;
        /// <summary>
        /// The ids are stored as passed. An empty sequence is not rejected here, and a lazy one is
        /// enumerated again on each read.
        /// </summary>
        public IEnumerable<Guid> NodeUniqueIds { get; } = nodeUniqueIds;
    }

    public sealed class ExecuteNodeCommand(Guid commandUniqueId, IEnumerable<Guid> treeNodeUniqueIds) : Command
    {
        public Guid CommandUniqueId { get; } = commandUniqueId;
        public IEnumerable<Guid> TreeNodeUniqueIds { get; } = treeNodeUniqueIds;
    }

    public sealed class ExecuteToolbarCommand(Guid commandUniqueId) : Command
    {
        public Guid CommandUniqueId { get; } = commandUniqueId;
    }

    /// <summary>
    /// Guid.Empty as the parent stands for the root.
    /// </summary>
    public sealed class CanMoveTreeNodeCommand(Guid movingNodeUniqueId, Guid parentNodeUniqueId, int insertionPosition) : Command
    {
        public Guid MovingNodeUniqueId { get; } = movingNodeUniqueId;
        public Guid ParentNodeUniqueId { get; } = parentNodeUniqueId;
        /// <summary>
        /// The position is passed on without a range check. Any bound applies only where the
        /// command is handled.
        /// </summary>
        public int InsertionPosition { get; } = insertionPosition;
    }

    /// <summary>
    /// Takes the same three values as CanMoveTreeNodeCommand, so a move can first be checked with
    /// identical arguments.
    /// </summary>
    public sealed class MoveTreeNodeCommand(Guid movingNodeUniqueId, Guid parentNodeUniqueId, int insertionPosition) : Command
    {
        public Guid MovingNodeUniqueId { get; } = movingNodeUniqueId;
        public Guid ParentNodeUniqueId { get; } = parentNodeUniqueId;
        public int InsertionPosition { get; } = insertionPosition;
    }

    public sealed class RemoveNodeFromTreeCommand(IEnumerable<Guid> selectedNodeUniqueIds) : Command
    {
        /// <summary>
        /// An empty selection is not rejected here.
        /// </summary>
        public IEnumerable<Guid> SelectedNodeUniqueIds { get; } = selectedNodeUniqueIds;
    }

    public sealed class CopyToClipboardCommand(IEnumerable<Guid> selectedNodeUniqueIds) : Command
    {
        public IEnumerable<Guid> SelectedNodeUniqueIds { get; } = selectedNodeUniqueIds;
    }

    /// <summary>
    /// The selection is passed as given. An empty sequence is not rejected here.
    /// </summary>
    public sealed class PasteFromClipboardCommand(IEnumerable<Guid> selectedNodeUniqueIds) : Command
    {
        public IEnumerable<Guid> SelectedNodeUniqueIds { get; } = selectedNodeUniqueIds;
    }

    /// <summary>
    /// Undo is addressed per document. AvailabilityOfChangeHistoryToUndoEvent reports availability
    /// under the same document id.
    /// </summary>
    public sealed class UndoCommand(Guid documentUId) : Command
    {
        public Guid DocumentUId { get; } = documentUId;
    }

    /// <summary>
    /// Redo is addressed per document, the same way as UndoCommand.
    /// </summary>
    public sealed class RedoCommand(Guid documentUId) : Command
    {
        public Guid DocumentUId { get; } = documentUId;
    }

    public sealed class SetEditorScaleCommand(float scaleValue, Guid documentUniqueId) : Command
    {
        /// <summary>
        /// The scale is carried as a float with no range check. EditorScaleChangedEvent reports it
        /// back with the same document id.
        /// </summary>
        public float ScaleValue { get; } = scaleValue;
        public Guid DocumentUniqueId { get; } = documentUniqueId;
    }

    /// <summary>
    /// The grid is shared by all editors.
    /// </summary>
    public sealed class UpdateGridSettingsCommand(int gridStep, bool isGridVisible) : Command
    {
        /// <summary>
        /// GridStep is not checked here, so zero or a negative step passes through.
        /// </summary>
        public int GridStep { get; } = gridStep;
        public bool IsGridVisible { get; } = isGridVisible;
    }

    public sealed class GetLibraryComponentsCommand(Guid documentUniqueId) : Command
    {
        public Guid DocumentUniqueId { get; } = documentUniqueId;
    }

    public sealed class ReleaseVisualizationResourcesCommand : Command
    {
    }

    public sealed class ReloadVisualizationResourcesCommand : Command
    {
    }

    /// <summary>
    /// A new display for the open project; the editor configuration is read from
    /// AdditionalConfigurationFileName in BinTemporaryPath.
    /// </summary>
    public sealed class UpdateByDisplayDataCommand(DisplayDescriptor displayDescriptor, string binTemporaryPath, string additionalConfigurationFileName,
                                                   string devicePackageLocation, string imagePackagePath) : Command
    {
        public DisplayDescriptor DisplayDescriptor { get; } = displayDescriptor;
        public string BinTemporaryPath { get; } = binTemporaryPath;
        public string AdditionalConfigurationFileName { get; } = additionalConfigurationFileName;
        public string DevicePackageLocation { get; } = devicePackageLocation;
        public string ImagePackagePath { get; } = imagePackagePath;
    }

    public sealed class ImportStyleToProjectCommand(byte[] styleFileData) : Command
    {
        /// <summary>
        /// The raw file bytes are held by reference and are not parsed here.
        /// </summary>
        public byte[] StyleFileData { get; } = styleFileData;
    }

    public sealed class CheckStyleExistsInProjectCommand(Guid styleUniqueId, Guid styleModificationLabel) : Command
    {
        public Guid StyleUniqueId { get; } = styleUniqueId;
        public Guid StyleModificationLabel { get; } = styleModificationLabel;
    }
}
