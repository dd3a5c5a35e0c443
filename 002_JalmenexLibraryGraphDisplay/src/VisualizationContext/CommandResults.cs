using CommandProcessor;

namespace VisualizationContext.Messages.CommandResults
{
    /// <summary>
    /// Answers LoadDefaultTreeCommand. The description is held by reference as passed.
    /// </summary>
    public sealed class LoadDefaultTreeResult(TreeDescription treeDescription) : CommandResult
    {
        public TreeDescription TreeDescription { get; } = treeDescription;
    }

    public sealed class DeserializeResult(TreeDescription treeDescription) : CommandResult
    {
        public TreeDescription TreeDescription { get; } = treeDescription;
    }

    /// <summary>
    /// The array is held by reference, so a later change to it by the caller shows through
    /// SerializedData.
    /// </summary>
    public sealed class SerializeResult(byte[] serializedData) : CommandResult
    {
        public byte[] SerializedData { get; } = serializedData;
    }

    /// <summary>
    /// Both sequences are stored as passed. A lazy sequence is enumerated again on every read.
    /// </summary>
    public sealed class BuildResult(IEnumerable<DeviceResource> deviceResources, IEnumerable<LinkToVariable> linkToVariables) : CommandResult
    {
        public IEnumerable<DeviceResource> DeviceResources { get; } = deviceResources;
        public IEnumerable<LinkToVariable> LinkToVariables { get; } = linkToVariables;
    }

    /// <summary>
    /// The three sizes are carried as given, with no range or sign check here.
    /// </summary>
    public sealed class GetAllocatedMemorySizeResult(int romSize, int ramSize, int resourcesRomSize, RamStorageType ramStorageType) : CommandResult
    {
        public int RomSize { get; } = romSize;
        public int RamSize { get; } = ramSize;
        public int ResourcesRomSize { get; } = resourcesRomSize;
        public RamStorageType RamStorageType { get; } = ramStorageType;
    }

    public sealed class GetCommandStateResult(bool canExecute) : CommandResult
    {
        public bool CanExecute { get; } = canExecute;
    }

    public sealed class CanMoveTreeNodeResult(bool isPermitted) : CommandResult
    {
        public bool IsPermitted { get; } = isPermitted;
    }

    public sealed class GetLibraryComponentsResult(IEnumerable<LibraryGroupDescriptor> libraryGroupDescriptors) : CommandResult
    {
        public IEnumerable<LibraryGroupDescriptor> LibraryGroupDescriptors { get; } = libraryGroupDescriptors;
    }

    public sealed class CheckStyleExistsInProjectResult(bool exists) : CommandResult
    {
        public bool Exists { get; } = exists;
    }
}
