/*
 * Connects the editor's visualization tree and tree view to a visualization module that is driven
 * only through commands. The constructor pushes the host's screen grid settings into both the
 * screen editor's grid view model and the module. LoadDefaultTree checks for the per-process
 * VisuMemoryEstimate library and fills the caller's tree from the module's default tree. Key and
 * drag-and-drop handlers turn user actions into copy, paste, remove and can-move requests and show
 * failures through the host. AnalizeVisualization turns the module's reported sizes into memory
 * reservations on the build facade.
 */
using VisualizationContext.Messages;
using VisualizationContext.Messages.CommandResults;
using VisualizationContext.Messages.Commands;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.ContainersVer2;
using Jalmenex.Visualization.Entities.ContainersVer2;
using Jalmenex.Visualization.Infrastructure.ContainersVer2;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels;
using Jalmenex.Visualization.Properties;
using Jalmenex.ExternalInterfaces;
using System.Net.Mime;
using Nevron.UI.WinForm.Controls;
using Jalmenex.Visualization.Domain.ContainersVer2.LoopAggregate;
using System.Windows.Forms;
using Jalmenex.Visualization.ApplicationLayer;
using Environment = System.Environment;
using Jalmenex.Visualization.Presenters;
using CommandProcessor;
using System.IO;
using System.Diagnostics;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.Visualization.ApplicationLayer.ContainersVer2;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;

namespace Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2
{
    public sealed class GraphicVisualizationModuleAdapter : BaseVisualizationModuleFacade, IUpdateVisualizationModule
    {
        private readonly ICommandProcessor _visualizationModule;
        private readonly IHostContract _host;
        private readonly ILibraryController _libraryController;
        private readonly IEventAggregator _eventAggregator;
        private readonly IBuildTreeOutputAdapter _buildTreeAdapter;
        /// <summary>
        /// Built once from the module passed to the constructor and reused by every LoadDefaultTree
        /// call.
        /// </summary>
        private readonly VisualizationTranslator _translator;
        private readonly ICheckFileExistenceService _checkFileExistenceService;

        public GraphicVisualizationModuleAdapter(ICommandProcessor visualizationModule, IHostContract host, ILibraryController libraryController,
            IEventAggregator eventAggregator, IBuildTreeOutputAdapter buildTreeAdapter, ICheckFileExistenceService checkFileExistenceService)
        {
            // Host, module and library controller are required and throw ArgumentNullException
            // when null. The event aggregator, build-tree adapter and file-existence service are
            // stored as given.
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _visualizationModule = visualizationModule ?? throw new ArgumentNullException(nameof(visualizationModule));
            _libraryController = libraryController ?? throw new ArgumentNullException(nameof(libraryController));
            _eventAggregator = eventAggregator;
            _translator = new VisualizationTranslator(visualizationModule);
            _buildTreeAdapter = buildTreeAdapter;
            _checkFileExistenceService = checkFileExistenceService;
            // Copy and paste use the same module instance as every other command of this adapter.
            CopyPasteService = new TreeCopyPasteService(visualizationModule);

            // Grid settings are read only here. They are applied to both the presenter's view
            // model and the module, so the editor and the module start from the same step and
            // enabled flag.
            var screenGridSettings = _host.GetScreenGridSettings();

            ModuleScreenEditorPresenter.GridSettingsViewModel.IsGridEnabled = screenGridSettings.IsGridEnabled;
            ModuleScreenEditorPresenter.GridSettingsViewModel.GridStep = screenGridSettings.GridStep;
            _visualizationModule.Handle(new UpdateGridSettingsCommand(screenGridSettings.GridStep, screenGridSettings.IsGridEnabled));
        }

        public override IScreenCopyPasteService CopyPasteService { get; }
        
        /// <summary>
        /// Uses the same library check and translation as deserialization, but the module builds
        /// its default tree instead of reading serialized data.
        /// </summary>
        public override void LoadDefaultTree(IVisualizationTree tree)
        {
            string GetVisualizationLibName()
            {
                return Environment.Is64BitProcess
                    ? "VisuMemoryEstimate_x64.dll"
                    : "VisuMemoryEstimate_x86.dll";
            }

            var rootBinPath = Application.UserAppDataPath;
            var idProcess = System.Diagnostics.Process.GetCurrentProcess().Id;
            var visualizationLibFilePath = Path.Combine(rootBinPath, "Bin", idProcess.ToString(), "PR", GetVisualizationLibName());
            
            // A missing library throws InvalidOperationException before the module is asked for
            // anything, leaving the tree untouched.
            if (!_checkFileExistenceService.IsFileExist(visualizationLibFilePath))
            {
                throw new InvalidOperationException(string.Format(Resources.VisualizationLibNotFoundError, _host.GetDeviceDescription().Dev, GetVisualizationLibName()));
            }

            var displayData = VisualizationTranslator.GetDisplayDescriptor(_host.GetDeviceDescription());
            var visualizationLogicCommandProcessor = VisualizationCommandHandler.WithLogicCommandHandler(tree, _visualizationModule, _host);

            // A module failure becomes an exception before the result is cast to
            // LoadDefaultTreeResult.
            var result = _visualizationModule
                .Handle(new LoadDefaultTreeCommand(displayData, visualizationLogicCommandProcessor, _eventAggregator, _host.DevicePackageLocation, _host.ImagePackagePath))
                .ThrowIfCommandExecutedWithException()
                .As<LoadDefaultTreeResult>();

            tree.TreeNodeDescriptions.AddRange(_translator.FromVisualizationContext(result.TreeDescription.NodeDescriptions, new Dictionary<Guid, ITreeNodeDescription>()), false);
            tree.ToolbarCommands.AddRange(_translator.FromVisualizationContext(result.TreeDescription.ToolbarCommandDescriptions));
        }

        public override void SelectTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes, IVisualizationTree visualizationTree)
        {
            // ToList copies the sequence at call time, so later changes to the source enumeration
            // do not alter the stored selection.
            visualizationTree.SelectedNodeDescriptions = treeNodes.ToList();
        }

        /// <summary>
        /// Async void lets the paste be awaited inside a key handler. Because an exception would
        /// not return to the caller, paste failures are caught here and shown through the host.
        /// Keys other than C, V and Delete are ignored.
        /// </summary>
        internal override async void HandleTreeViewKeyDown(IVisualizationTree visualizationTree, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.C:
                    // C or V without Control does nothing; Copy receives the selection as it
                    // stands at the key press.
                    if (e.Control)
                    {
                        CopyPasteService.Copy(visualizationTree.SelectedNodeDescriptions);
                    }
                    break;
                case Keys.V:
                    if (e.Control)
                    {
                        try
                        {
                            await CopyPasteService.PasteTo(visualizationTree);
                        }
                        catch (Exception ex)
                        {
                            _host.ShowErrorMessageWithDetails(ex);
                        }                        
                    }
                    break;
                // Delete acts without a modifier key and removes every selected node in a single
                // command; a failure here is shown to the user.
                case Keys.Delete:
                    try
                    {
                        _visualizationModule
                            .Handle(new RemoveNodeFromTreeCommand(visualizationTree.SelectedNodeDescriptions.Select(item => item.UniqueId)))
                            .ThrowIfCommandExecutedWithException();
                    }
                    catch (Exception ex)
                    {
                        _host.ShowErrorMessageWithDetails(ex);
                    }
                    break;
            }
        }
        /// <summary>
        /// Decides whether a dragged node may be dropped at the node under the mouse. A Copy effect
        /// asks to place it beside the target: under the target's parent, or Guid.Empty when the
        /// target has no parent, at an index derived from the mouse position. A Move effect asks to
        /// place it inside the target, after its last child. Copy is tested first, so when both
        /// flags are set the Copy rule decides.
        /// </summary>
        internal override bool CanDropNodeToTree(IVisualizationTreeView treeView, NLightUIItemDragDropEventArgs args)
        {
            var draggedItem = args.Item.GetDataBoundItem<ITreeNodeDescription>();
            var targetTreeNode = treeView.VisibleNodeFromY(args.MousePosition.Y);
            var targetTreeNodeDescription = targetTreeNode?.GetDataBoundItem<ITreeNodeDescription>();

            // No node under the cursor, or any Link effect, refuses the drop without asking the
            // module.
            if (targetTreeNodeDescription == null || args.Effect.HasFlag(DragDropEffects.Link)) return false;

            try
            {
                if (args.Effect.HasFlag(DragDropEffects.Copy))
                {
                    return _visualizationModule
                        .Handle(new CanMoveTreeNodeCommand(draggedItem.UniqueId, targetTreeNodeDescription.Parent?.UniqueId ?? Guid.Empty, treeView.GetDropTargetIndex(targetTreeNode, args.MousePosition)))
                        .ThrowIfCommandExecutedWithException().As<CanMoveTreeNodeResult>().IsPermitted;
                }

                if (args.Effect.HasFlag(DragDropEffects.Move))
                {
                    // A target with 3 children gives index 3, which places the dragged node after
                    // the existing children.
                    return _visualizationModule
                        .Handle(new CanMoveTreeNodeCommand(draggedItem.UniqueId, targetTreeNodeDescription.UniqueId, targetTreeNodeDescription.Children.Count))
                        .ThrowIfCommandExecutedWithException().As<CanMoveTreeNodeResult>().IsPermitted;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and the drop is refused. An effect with neither Copy nor Move
                // also ends in false below.
                _host.ShowErrorMessageWithDetails(ex);
                return false;
            }

            return false;
        }

        public override int GetVisualizationAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData)
        {
            // Every call throws NotSupportedException, whatever data is passed.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Asks the module for its allocated sizes and reserves matching blocks on the build
        /// facade. RAM goes to the system block for Sram or the visualization block for Kram. Any
        /// other storage type throws before ROM is touched.
        /// </summary>
        public override IVisualObject AnalizeVisualization(IVisualizationTree tree, IBuilderFacade buildingFacade)
        {
            var size = _visualizationModule.Handle(new GetAllocatedMemorySizeCommand())
                .ThrowIfCommandExecutedWithException()
                .As<GetAllocatedMemorySizeResult>();

            switch (size.RamStorageType)
            {
                case RamStorageType.Sram:
                    buildingFacade.ReserveSystemRamMemoryBlock(size.RamSize);
                    break;
                case RamStorageType.Kram:
                    buildingFacade.ReserveVisualizationRamMemoryBlock(size.RamSize);
                    break;
                default:
                    throw new NotSupportedException();
            }

            // ROM and resource ROM are reserved only for sizes above zero. A NotSupportedException
            // from the facade is swallowed, so a facade without these blocks still yields a visual
            // object. If the ROM reservation throws, the resource ROM reservation is skipped as
            // well.
            try
            {
                if (size.RomSize > 0)
                {
                    buildingFacade.ReserveRomMemoryBlock(size.RomSize);
                }

                if (size.ResourcesRomSize > 0)
                {
                    buildingFacade.ReserveVisualizationResourcesRomMemoryBlock(size.ResourcesRomSize);
                }
            }
            catch (NotSupportedException)
            {
            }

            // The as cast gives null when the facade does not implement
            // IVisualizationBuilderFacade, and that value is passed on to WriteFilesToContainers.
            return new GraphicVisualObject(new WriteFilesToContainers(_buildTreeAdapter, buildingFacade as Jalmenex.ExternalInterfaces.Interfaces.IVisualizationBuilderFacade));
        }

        /// <summary>
        /// Forwards the release to the module; a failure there is rethrown to the caller.
        /// </summary>
        public void ReleaseVisualizationResources()
        {
            _visualizationModule.Handle(new ReleaseVisualizationResourcesCommand()).ThrowIfCommandExecutedWithException();
        }
        public void UpdateByDisplayDescriptor(DeviceDescription deviceDescription, string binTemporaryPath)
        {
            // Only a ContainersVer2System device with a GraphicsDisplay is accepted. Anything else
            // throws NotSupportedException before the module receives a command.
            if (!(deviceDescription.DeviceFamily is ContainersVer2System containersVer2System))
            {
                throw new NotSupportedException(nameof(deviceDescription));
            }

            if (!(containersVer2System.Display is GraphicsDisplay graphicsDisplay))
            {
                throw new NotSupportedException("deviceFamily");
            }

            // The module receives the display descriptor together with the temporary bin path, the
            // display's additional configuration file and the host's device and image package
            // locations.
            _visualizationModule
                .Handle(new UpdateByDisplayDataCommand(VisualizationTranslator.GetDisplayDescriptor(deviceDescription),
                    binTemporaryPath, graphicsDisplay.AdditionalConfigurationFile, _host.DevicePackageLocation, _host.ImagePackagePath))
                .ThrowIfCommandExecutedWithException();
        }

        /// <summary>
        /// Like ReleaseVisualizationResources, this only forwards a parameterless command and
        /// rethrows any failure.
        /// </summary>
        public void ReloadVisualizationResources()
        {
            _visualizationModule.Handle(new ReloadVisualizationResourcesCommand()).ThrowIfCommandExecutedWithException();
        }
    }
}
