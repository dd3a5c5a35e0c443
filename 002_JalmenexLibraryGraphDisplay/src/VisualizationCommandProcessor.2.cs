/*
 * Routes host commands for the graphic display editor to handlers that act on one shared
 * VisualizationAdapter and its visualization tree, returning a CommandResult for each. Handle
 * chooses the handler by the runtime type of the command. An unknown command type, and any
 * exception a handler throws, come back as an ErrorResult instead of propagating. Tree edits
 * (move, copy, paste, delete, node commands) run directly on the adapter's tree. Undo, redo,
 * toolbar actions and display changes are broadcast as messages through the messenger. Build and
 * serialize both go through the adapter's Build, and both tree-creating handlers set the adapter's
 * DevicePackageLocation before the tree is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using CommandProcessor;
using Jalmenex.BinaryVisualizationFormat.Application.Exceptions;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Exceptions;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Services;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Simulation;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Compilation;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Tree;
using Jalmenex.LibraryGraphDisplay.Tree.Commands;
using VisualizationContext.Messages;
using VisualizationContext.Messages.Commands;
using VisualizationContext.Messages.CommandResults;
using ErrorResult = CommandProcessor.ErrorResult;
using RamStorageType = VisualizationContext.Messages.RamStorageType;
using IMessenger = CommunityToolkit.Mvvm.Messaging.IMessenger;

namespace Jalmenex.LibraryGraphDisplay
{
    /// <summary>
    /// Holds only readonly references injected through the constructor, so any state the handlers
    /// change lives in the adapter, the services or the static grid settings, not in this
    /// processor.
    /// </summary>
    [Serializable]
    internal sealed class VisualizationCommandProcessor : ICommandProcessor
    {
        /// <summary>
        /// Carries notifications to other parts of the editor; recipients run inside Send, so an
        /// exception they throw reaches the catch in Handle.
        /// </summary>
        private readonly IMessenger _messenger;
        private readonly IDialogMessageService _messageBoxService;
        private readonly IManageVisualizationResources _manageVisualizationResources;
        private readonly IRearrangeControlsService _rearrangeControlsService;
        private readonly IUpdateScreenDimensions _updateScreenDimensions;
        private readonly ISimulationManagerProvider _simulationManagerProvider;
        private readonly ILoadDeviceEditorConfigurationService _loadDeviceEditorConfigurationService;
        private readonly VisualizationAdapter _adapter;
        /// <summary>
        /// Rebuilds a visualization tree from serialized data; used only by HandleDeserialize.
        /// </summary>
        private readonly DeserializeVizualizationTreeService _deserializeVisualizationTreeService;
        private readonly UpdateDeviceButtonsService _updateDeviceButtonsService;
        /// <summary>
        /// Concrete rearranging service applied to the simulation manager, kept apart from the
        /// interface-typed _rearrangeControlsService that rearranges the editor's screens.
        /// </summary>
        private readonly RearrangeControlsService _rearrangeControlsServiceInSimulation;

        /// <summary>
        /// Every dependency is required: a null argument throws ArgumentNullException naming that
        /// parameter, so no processor exists with a missing service.
        /// </summary>
        public VisualizationCommandProcessor(VisualizationAdapter adapter,
            DeserializeVizualizationTreeService deserializeVisualizationTreeService,
            IDialogMessageService messageBoxService,
            IManageVisualizationResources manageVisualizationResources,
            IRearrangeControlsService rearrangeControlsService,
            IUpdateScreenDimensions updateScreenDimensions,
            ISimulationManagerProvider simulationManagerProvider,
            ILoadDeviceEditorConfigurationService loadDeviceEditorConfigurationService,
            UpdateDeviceButtonsService updateDeviceButtonsService,
            RearrangeControlsService rearrangeControlsServiceInSimulation,
            IMessenger messenger)
        {
            _adapter = adapter ?? throw new ArgumentNullException(nameof(adapter));
            _deserializeVisualizationTreeService = deserializeVisualizationTreeService ?? throw new ArgumentNullException(nameof(deserializeVisualizationTreeService));
            _messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
            _manageVisualizationResources = manageVisualizationResources ?? throw new ArgumentNullException(nameof(manageVisualizationResources));
            _rearrangeControlsService = rearrangeControlsService ?? throw new ArgumentNullException(nameof(rearrangeControlsService));
            _updateScreenDimensions = updateScreenDimensions ?? throw new ArgumentNullException(nameof(updateScreenDimensions));
            _simulationManagerProvider = simulationManagerProvider ?? throw new ArgumentNullException(nameof(simulationManagerProvider));
            _loadDeviceEditorConfigurationService = loadDeviceEditorConfigurationService ?? throw new ArgumentNullException(nameof(loadDeviceEditorConfigurationService));
            _updateDeviceButtonsService = updateDeviceButtonsService ?? throw new ArgumentNullException(nameof(updateDeviceButtonsService));
            _rearrangeControlsServiceInSimulation = rearrangeControlsServiceInSimulation ?? throw new ArgumentNullException(nameof(rearrangeControlsServiceInSimulation));
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
        }

        /// <summary>
        /// Single entry point for the host; each command type is matched against the arms in order,
        /// and a command matching none of them is answered with an UnhandledCommandException
        /// wrapped in an ErrorResult.
        /// </summary>
        public CommandResult Handle(Command command)
        {
            try
            {
                return command switch
                {
                    LoadDefaultTreeCommand commandInstance => HandleDefaultTree(commandInstance),
                    GetCommandState commandInstance => HandleCommandState(commandInstance),
                    ExecuteNodeCommand commandInstance => HandleExecute(commandInstance),
                    CanMoveTreeNodeCommand commandInstance => HandleCanMoveNode(commandInstance),
                    MoveTreeNodeCommand commandInstance => HandleMoveNode(commandInstance),
                    RemoveNodeFromTreeCommand commandInstance => HandleRemoveNode(commandInstance),
                    CopyToClipboardCommand commandInstance => HandleCopyToClipboard(commandInstance),
                    PasteFromClipboardCommand commandInstance => HandlePastFromClipboard(commandInstance),
                    BuildCommand commandInstance => HandleBuild(commandInstance),
                    GetAllocatedMemorySizeCommand commandInstance => HandleAllocatedMemorySize(commandInstance),
                    SetEditorScaleCommand commandInstance => HandleSetEditorScale(commandInstance),
                    UpdateGridSettingsCommand commandInstance => HandleUpdateGridSettings(commandInstance),
                    GetLibraryComponentsCommand commandInstance => HandleLibraryComponents(commandInstance),
                    SerializeCommand commandInstance => HandleSerialize(commandInstance),
                    DeserializeCommand commandInstance => HandleDeserialize(commandInstance),
                    UndoCommand commandInstance => HandleUndo(commandInstance),
                    RedoCommand commandInstance => HandleRedo(commandInstance),
                    ExecuteToolbarCommand commandInstance => HandleToolbarCommand(commandInstance),
                    ReleaseVisualizationResourcesCommand commandInstance => HandleReleaseVisualizationResources(commandInstance),
                    ReloadVisualizationResourcesCommand commandInstance => HandleReloadVisualizationResources(commandInstance),
                    UpdateByDisplayDataCommand commandInstance => HandleUpdateByDisplayData(commandInstance),
                    _ => new ErrorResult(new UnhandledCommandException(command))
                };
            }
            catch (Exception exception)
            {
                // Exceptions from handlers, such as the InvalidOperationException from First in
                // HandleSetEditorScale or the NotImplementedException in
                // HandleAllocatedMemorySize, end up here and are returned as results rather than
                // thrown to the caller.
                return new ErrorResult(exception);
            }
        }

        /// <summary>
        /// No work is done here besides broadcasting the toolbar command's id; success is returned
        /// as soon as Send returns, whether or not any recipient handled it.
        /// </summary>
        private CommandResult HandleToolbarCommand(ExecuteToolbarCommand toolbarCommand)
        {
            _messenger.Send(new HostToolbarCommandExecutedMessage(toolbarCommand.CommandUniqueId));

            return SuccessfulResult.Instance;
        }

        /// <summary>
        /// Redo is not applied to the tree here; it is forwarded as a message keyed by the document
        /// id, so the recipient for that document does the work.
        /// </summary>
        private CommandResult HandleRedo(RedoCommand redo)
        {
            _messenger.Send(new ScreenRedoCommandMessage(redo.DocumentUId));

            return SuccessfulResult.Instance;
        }

        /// <summary>
        /// Same pattern as HandleRedo, forwarding the undo request for the given document id.
        /// </summary>
        private CommandResult HandleUndo(UndoCommand undo)
        {
            _messenger.Send(new ScreenUndoCommandMessage(undo.DocumentUId));

            return SuccessfulResult.Instance;
        }

        /// <summary>
        /// The package location is stored on the adapter before Deserialize runs, because the
        /// adapter itself is passed into the deserializer; the display descriptor is converted with
        /// the same location and the image package path.
        /// </summary>
        private CommandResult HandleDeserialize(DeserializeCommand command)
        {
            _adapter.DevicePackageLocation = command.DevicePackageLocation;
            var visualizationTreeRoot = _deserializeVisualizationTreeService.Deserialize(_adapter,
                command.EventAggregator,
                command.Host,
                command.DisplayDescriptor.To(command.DevicePackageLocation, command.ImagePackagePath),
                command.Data);

            return new DeserializeResult(visualizationTreeRoot.Convert());
        }

        /// <summary>
        /// Build runs before serialization; a VisuResourcesUpdateFailedException only raises a
        /// warning dialog and serialization continues with the current tree, while any other
        /// exception from Build aborts and reaches Handle.
        /// </summary>
        private CommandResult HandleSerialize(SerializeCommand _)
        {
            try
            {
                _adapter.Build();
            }
            catch (VisuResourcesUpdateFailedException e)
            {
                _messageBoxService.Show(e.Message, Resources.JalmenexLogicTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // ToArray materializes the serialized sequence so the result holds a fixed array
            // rather than a deferred query over the tree.
            var serializedTree = _adapter.VisualizationTree.Serialize().ToArray();
            return new SerializeResult(serializedTree);
        }

        /// <summary>
        /// Uses the same resolve-then-execute path as copy and delete, but with the tree's paste
        /// command.
        /// </summary>
        private CommandResult HandlePastFromClipboard(PasteFromClipboardCommand pasteFromClipboard)
        {
            try
            {
                var command = _adapter.VisualizationTree.TreeCommandsRepository.PasteNodeCommand;
                return ExecuteCommandOnNodes(pasteFromClipboard.SelectedNodeUniqueIds, command);
            }
            catch (ScreenTypeMismatchException e)
            {
                // A screen type mismatch is reported to the user through the host, and the caller
                // still receives success, not an ErrorResult.
                _adapter.VisualizationHost.NotifyOnVisualizationError(e.Message);
                return SuccessfulResult.Instance;
            }
        }

        private CommandResult HandleCopyToClipboard(CopyToClipboardCommand copyToClipboard)
        {
            var command = _adapter.VisualizationTree.TreeCommandsRepository.CopyNodeCommand;
            return ExecuteCommandOnNodes(copyToClipboard.SelectedNodeUniqueIds, command);
        }

        private CommandResult HandleRemoveNode(RemoveNodeFromTreeCommand removeNodeFromTree)
        {
            var command = _adapter.VisualizationTree.TreeCommandsRepository.DeleteNodeCommand;
            return ExecuteCommandOnNodes(removeNodeFromTree.SelectedNodeUniqueIds, command);
        }

        /// <summary>
        /// Shared by copy, paste and delete: ids are resolved through the tree's GetNodeById and
        /// passed through NotNull. The command runs only if CanExecute accepts the resulting nodes;
        /// when it refuses, nothing changes and success is still returned.
        /// </summary>
        private CommandResult ExecuteCommandOnNodes(IEnumerable<Guid> selectedNodeUniqueIds, ITreeNodeCommand treeCommand)
        {
            var nodes = selectedNodeUniqueIds.Select(_adapter.VisualizationTree.GetNodeById).NotNull();

            if (treeCommand.CanExecute(nodes))
            {
                treeCommand.Execute(nodes);
            }

            return SuccessfulResult.Instance;
        }

        /// <summary>
        /// Passes the insertion position to the tree; the position is not checked here, so callers
        /// are expected to ask HandleCanMoveNode first.
        /// </summary>
        private CommandResult HandleMoveNode(MoveTreeNodeCommand moveNode)
        {
            _adapter.VisualizationTree.MoveNode(moveNode.MovingNodeUniqueId, moveNode.ParentNodeUniqueId, moveNode.InsertionPosition);

            return SuccessfulResult.Instance;
        }

        /// <summary>
        /// The move check takes only the moving node and the target parent, not the insertion
        /// position used by the actual move.
        /// </summary>
        private CommandResult HandleCanMoveNode(CanMoveTreeNodeCommand moveNode)
        {
            var isPossible = _adapter.VisualizationTree.CanMoveNode(moveNode.MovingNodeUniqueId, moveNode.ParentNodeUniqueId);
            return new CanMoveTreeNodeResult(isPossible);
        }

        /// <summary>
        /// Two local functions map each library group, and each element within it, into descriptor
        /// types for the result. The mapping is a Select over the adapter's groups that is handed
        /// to the result without being materialized here.
        /// </summary>
        private CommandResult HandleLibraryComponents(GetLibraryComponentsCommand _)
        {
            LibraryGroupDescriptor Convert(LibraryGroup descriptor)
            {
                return new LibraryGroupDescriptor(descriptor.Name, descriptor.Image, descriptor.SmallImage, descriptor.Children.Select(ConvertElement));
            }

            LibraryElementDescriptor ConvertElement(LibraryElement descriptor)
            {
                return new LibraryElementDescriptor(descriptor.IconImage, descriptor.ThumbnailImage, descriptor.LibraryELementTitle, descriptor.LibraryElementDescription, descriptor.Prototype);
            }

            var result = _adapter.LibraryGroupDescriptors
                .Select(Convert);

            return new GetLibraryComponentsResult(result);
        }

        private CommandResult HandleSetEditorScale(SetEditorScaleCommand command)
        {
            // First throws InvalidOperationException when no screen node has the requested id,
            // which Handle turns into an ErrorResult; the scale is set on that screen's editor
            // only.
            var model = _adapter.VisualizationTree.ScreenNodes.First(n => n.Id == command.DocumentUniqueId);
            model.Editor.Scale = command.ScaleValue;
            return SuccessfulResult.Instance;
        }

        /// <summary>
        /// Grid visibility and step are written to static members of VisualEditorViewModel, so they
        /// are not tied to any document in the command.
        /// </summary>
        private CommandResult HandleUpdateGridSettings(UpdateGridSettingsCommand command)
        {
            VisualEditorViewModel.ScreenGrid.IsGridVisible = command.IsGridVisible;
            VisualEditorViewModel.ScreenGrid.GridStep = command.GridStep;

            return SuccessfulResult.Instance;
        }

        /// <summary>
        /// Returns ROM, RAM and resource ROM sizes calculated by the adapter, translating the
        /// adapter's memory type into the message-layer RamStorageType.
        /// </summary>
        private CommandResult HandleAllocatedMemorySize(GetAllocatedMemorySizeCommand _)
        {
            CalculateDeviceMemoryUsageResult usage = _adapter.CalculateDeviceMemoryUsage();

            // Only System and External are mapped; any other memory type throws
            // NotImplementedException, which Handle returns as an ErrorResult.
            RamStorageType ramStorageType = usage.RamType switch
            {
                MemoryType.System => RamStorageType.System,
                MemoryType.External => RamStorageType.Exteranl,
                _ => throw new NotImplementedException(usage.RamType.ToString())
            };

            return new GetAllocatedMemorySizeResult(usage.RomSize, usage.RamSize, usage.ResourcesRomSize, ramStorageType);
        }

        /// <summary>
        /// Unlike HandleSerialize, a failure in Build is not caught here, so a resource update
        /// failure reaches Handle and becomes an ErrorResult. Each resource's bytes are copied into
        /// an array alongside its target address and name.
        /// </summary>
        private CommandResult HandleBuild(BuildCommand _)
        {
            var result = _adapter.Build();

            return new BuildResult(result.Resources
                .Select(r => new DeviceResource(r.TargetAddress, r.Resource.ToArray(), r.Name)),
                result.Links.Select(l => new LinkToVariable(l.Variable, l.TargetContainer, l.NodeIndexToLink)));
        }

        /// <summary>
        /// An unknown command id makes GetCommandById yield null and the null-conditional call skip
        /// execution, so success is returned even though nothing ran. CanExecute is not consulted
        /// before Execute here.
        /// </summary>
        private CommandResult HandleExecute(ExecuteNodeCommand command)
        {
            var nodes = command.TreeNodeUniqueIds
                .Select(_adapter.VisualizationTree.GetNodeById)
                .NotNull();

            var treeCommand = _adapter.VisualizationTree.TreeCommandsRepository.GetCommandById(command.CommandUniqueId);
            treeCommand?.Execute(nodes);

            return SuccessfulResult.Instance;
        }

        /// <summary>
        /// Resolves the nodes the same way as HandleExecute; an unknown command id is reported as
        /// not executable (false) instead of failing.
        /// </summary>
        private GetCommandStateResult HandleCommandState(GetCommandState command)
        {
            var nodes = command.NodeUniqueIds
                .Select(_adapter.VisualizationTree.GetNodeById)
                .NotNull();

            var treeCommand = _adapter.VisualizationTree.TreeCommandsRepository.GetCommandById(command.CommandUniqueId);
            return new GetCommandStateResult(treeCommand?.CanExecute(nodes) ?? false);
        }

        /// <summary>
        /// Mirrors HandleDeserialize, but has the adapter create a default tree rather than
        /// rebuilding one from data; the package location is set first for the same reason.
        /// </summary>
        private LoadDefaultTreeResult HandleDefaultTree(LoadDefaultTreeCommand command)
        {
            _adapter.DevicePackageLocation = command.DevicePackageLocation;
            var visualizationTreeRoot = _adapter.CreateDefaultVisualTree(
                command.EventAggregator,
                command.Host,
                command.DisplayDescriptor.To(command.DevicePackageLocation, command.ImagePackagePath));

            return new LoadDefaultTreeResult(visualizationTreeRoot.Convert());
        }

        /// <summary>
        /// Frees the visualization resources through the resource manager;
        /// HandleReloadVisualizationResources below loads them back.
        /// </summary>
        private CommandResult HandleReleaseVisualizationResources(ReleaseVisualizationResourcesCommand _)
        {
            _manageVisualizationResources.DisposeResources();
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleReloadVisualizationResources(ReloadVisualizationResourcesCommand _)
        {
            _manageVisualizationResources.ReloadResources();
            return SuccessfulResult.Instance;
        }

        /// <summary>
        /// Applies a new target display. The configuration file is read from the temporary binary
        /// folder and must be a GraphicScreenEditorConfiguration, otherwise
        /// InvalidOperationException ends the command through Handle. Device buttons are updated
        /// first, then screens are rearranged if the size changed, then the new target, the display
        /// configuration and a history reset are broadcast.
        /// </summary>
        private CommandResult HandleUpdateByDisplayData(UpdateByDisplayDataCommand command)
        {
            var path = Path.Combine(command.BinTemporaryPath, command.AdditionalConfigurationFileName);
            var deviceEditorConfiguration = _loadDeviceEditorConfigurationService.LoadFromFile(path);
            if (deviceEditorConfiguration is not GraphicScreenEditorConfiguration screenEditorConfiguration)
            {
                throw new InvalidOperationException();
            }

            // The first BaseScreenEditorModel among the tree's screens gives the current
            // dimensions; it is null when the tree has no such screen.
            var currentScreen = _adapter.VisualizationTree.Screens.OfType<BaseScreenEditorModel>().FirstOrDefault();
            var newWidth = (uint)command.DisplayDescriptor.Width;
            var newHeight = (uint)command.DisplayDescriptor.Height;

            // Updates buttons on every VisualEditorModel user screen and then broadcasts the new
            // buttons. Only OperationAbortedException is turned into an ErrorResult; other
            // exceptions propagate to Handle.
            CommandResult TryUpdateButtons()
            {
                try
                {
                    _updateDeviceButtonsService.UpdateByDeviceConfiguration(_adapter.VisualizationTree.UserScreens.OfType<VisualEditorModel>(), screenEditorConfiguration);
                    _messenger.Send(new UpdateDeviceButtonsMessage(screenEditorConfiguration.DeviceButtons));
                }
                catch (OperationAbortedException e)
                {
                    return new ErrorResult(e);
                }

                return SuccessfulResult.Instance;
            }

            // Example: a current screen of 320 by 240 and a new display of 320 by 480 differ in
            // height, so this returns true and the display is rearranged.
            bool AreDisplaysOfDifferentSizes()
            {
                return currentScreen.Width != newWidth || currentScreen.Height != newHeight;
            }

            // Editor screens are rearranged first, then the stored screen dimensions are updated,
            // then the controls held by the simulation manager are rearranged to the same size.
            void UpdateDisplay()
            {
                _rearrangeControlsService.RearrangeByScreenDimensions(_adapter.VisualizationTree.Screens, newWidth, newHeight);
                _updateScreenDimensions.UpdateScreenDimensions(newWidth, newHeight);
                _rearrangeControlsServiceInSimulation.RearrangeByScreenDimensions(_simulationManagerProvider.GetSimulationManager(), newWidth, newHeight);
            }

            var updateButtonsResult = TryUpdateButtons();
            // An aborted button update returns at once, so no rearrangement happens and none of
            // the messages below are sent.
            if (updateButtonsResult is ErrorResult)
            {
                return updateButtonsResult;
            }

            // The null check must come first because AreDisplaysOfDifferentSizes dereferences
            // currentScreen; with no screen model, only the buttons and messages are updated.
            if (currentScreen != null && AreDisplaysOfDifferentSizes())
            {
                UpdateDisplay();
            }

            _messenger.Send(new DeviceTargetChangedMessage(command.BinTemporaryPath));

            _messenger.Send(new UpdateDisplayConfigurationMessage(
                command.DisplayDescriptor.To(command.DevicePackageLocation, command.ImagePackagePath), screenEditorConfiguration));

            // The screen history reset is broadcast last, after all changes from this command have
            // been applied and announced.
            _messenger.Send(new CleanScreenHistoryCommand());

            return SuccessfulResult.Instance;
        }
    }
}
