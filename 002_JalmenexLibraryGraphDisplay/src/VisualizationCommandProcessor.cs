/*
 * Routes editor commands from a host to a visualization tree and its services, and returns a
 * CommandResult for each. Handle matches the command's runtime type and sends it to one private
 * handler. Most handlers work through the shared VisualizationAdapter, which holds the tree, the
 * visualization host and the device package location. Others only forward a message on the
 * injected IMessenger, or call a style, resource, layout or simulation service. Any exception a
 * handler throws is caught in Handle and returned as an ErrorResult, so the host gets a result
 * object rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using CommandProcessor;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Services;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.Tree;
using VisualizationContext.Messages;
using VisualizationContext.Messages.Commands;
using VisualizationContext.Messages.CommandResults;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Simulation;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Tree.Commands;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Exceptions;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Classes;

using GraphicScreenEditorConfiguration = Jalmenex.LibraryGraphDisplay.EditrosConfigurations.GraphicScreenEditorConfiguration;
using RearrangeControlsService = Jalmenex.LibraryGraphDisplay.ApplicationLayer.Simulation.RearrangeControlsService;

namespace Jalmenex.LibraryGraphDisplay
{
    /// <summary>
    /// Implements the host's command-processor contract; disposing it disposes the adapter it
    /// wraps.
    /// </summary>
    [Serializable]
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    internal sealed class VisualizationCommandProcessor : ICommandProcessor, IDisposable
    {
        /// <summary>
        /// Used to notify the editor side of undo, redo, toolbar, device-button and
        /// display-configuration events instead of calling it directly.
        /// </summary>
        private readonly IMessenger _messenger;
        private readonly IDialogMessageService _messageBoxService;
        private readonly IManageVisualizationResources _manageVisualizationResources;
        /// <summary>
        /// Rearranges controls on the editor screens when the display size changes, while
        /// _rearrangeControlsServiceInSimulation does the same for the simulation manager.
        /// </summary>
        private readonly IRearrangeControlsService _rearrangeControlsService;
        private readonly IUpdateScreenDimensions _updateScreenDimensions;
        private readonly ISimulationManagerProvider _simulationManagerProvider;
        private readonly ILoadDeviceEditorConfigurationService _loadDeviceEditorConfigurationService;
        /// <summary>
        /// The central state holder: every tree, build and host operation in this class goes
        /// through it.
        /// </summary>
        private readonly VisualizationAdapter _adapter;
        private readonly DeserializeVizualizationTreeService _deserializeVisualizationTreeService;
        private readonly UpdateDeviceButtonsService _updateDeviceButtonsService;
        private readonly RearrangeControlsService _rearrangeControlsServiceInSimulation;
        private readonly IImportStyleToProjectService _importStyleToProjectService;
        private readonly IStyleRepository _styleRepository;

        /// <summary>
        /// Every dependency is required, and a null one throws ArgumentNullException here, so no
        /// handler needs to null-check its fields later.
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
                                             IMessenger messenger,
                                             IImportStyleToProjectService importStyleToProjectService,
                                             IStyleRepository styleRepository)
        {
            _adapter = adapter ?? throw new ArgumentNullException(nameof(adapter));
            _deserializeVisualizationTreeService = deserializeVisualizationTreeService ?? throw new ArgumentNullException(nameof(deserializeVisualizationTreeService));
            _messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
            _manageVisualizationResources = manageVisualizationResources ?? throw new ArgumentNullException(nameof(manageVisualizationResources));
            _rearrangeControlsService = rearrangeControlsService ?? throw new ArgumentNullException(nameof(rearrangeControlsService));
            _updateScreenDimensions = updateScreenDimensions ?? throw new ArgumentNullException(nameof(updateScreenDimensions));
            _simulationManagerProvider = simulationManagerProvider ?? throw new ArgumentNullException(nameof(simulationManagerProvider));
            _loadDeviceEditorConfigurationService = loadDeviceEditorConfigurationService ??
                                                    throw new ArgumentNullException(nameof(loadDeviceEditorConfigurationService));
            _updateDeviceButtonsService = updateDeviceButtonsService ??
                                          throw new ArgumentNullException(nameof(updateDeviceButtonsService));
            _rearrangeControlsServiceInSimulation = rearrangeControlsServiceInSimulation ??
                                                    throw new ArgumentNullException(nameof(rearrangeControlsServiceInSimulation));
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
            _importStyleToProjectService = importStyleToProjectService ?? throw new ArgumentNullException(nameof(importStyleToProjectService));
            _styleRepository = styleRepository ?? throw new ArgumentNullException(nameof(styleRepository));
        }

        public CommandResult Handle(Command command)
        {
            try
            {
                // The first arm whose type matches is taken, and a command type with no arm
                // becomes an ErrorResult wrapping UnhandledCommandException instead of throwing.
                return command switch
                {
                    LoadDefaultTreeCommand loadDefaultTreeCommand => HandleDefaultTree(loadDefaultTreeCommand),
                    GetCommandState getCommandStateCommand => HandleCommandState(getCommandStateCommand),
                    ExecuteNodeCommand executeNodeCommand => HandleExecute(executeNodeCommand),
                    CanMoveTreeNodeCommand canMoveNodeCommand => HandleCanMoveNode(canMoveNodeCommand),
                    MoveTreeNodeCommand moveNodeCommand => HandleMoveNode(moveNodeCommand),
                    RemoveNodeFromTreeCommand removeNodeFromTreeCommand => HandleRemoveNode(removeNodeFromTreeCommand),
                    CopyToClipboardCommand copyToClipboardCommand => HandleCopyToClipboard(copyToClipboardCommand),
                    PasteFromClipboardCommand pasteFromClipboardCommand => HandlePastFromClipboard(pasteFromClipboardCommand),
                    BuildCommand buildCommand => HandleBuild(buildCommand),
                    GetAllocatedMemorySizeCommand getAllocatedMemorySizeCommand => HandleAllocatedMemorySize(getAllocatedMemorySizeCommand),
                    SetEditorScaleCommand setEditorScaleCommand => HandleSetEditorScale(setEditorScaleCommand),
                    UpdateGridSettingsCommand updateGridSettingsCommand => HandleUpdateGridSettings(updateGridSettingsCommand),
                    GetLibraryComponentsCommand getLibraryComponentsCommand => HandleLibraryComponents(getLibraryComponentsCommand),
                    SerializeCommand serializeCommand => HandleSerialize(serializeCommand),
                    DeserializeCommand deserializeCommand => HandleDeserialize(deserializeCommand),
                    UndoCommand undoCommand => HandleUndo(undoCommand),
                    RedoCommand redoCommand => HandleRedo(redoCommand),
                    ExecuteToolbarCommand toolbarCommand => HandleToolbarCommand(toolbarCommand),
                    ReleaseVisualizationResourcesCommand command_ => HandleReleaseVisualizationResources(command_),
                    ReloadVisualizationResourcesCommand command_ =>  HandleReloadVisualizationResources(command_),
                    UpdateByDisplayDataCommand command_ => HandleUpdateByDisplayData(command_),
                    ImportStyleToProjectCommand command_ => HandleImportStyleToProject(command_),
                    CheckStyleExistsInProjectCommand command_ => HandleCheckStyleExistsInProject(command_),
                    _ => new ErrorResult(new UnhandledCommandException(command))
                };
            }
            catch (Exception e)
            {
                // Handler failures become a returned result here, so a thrown exception such as a
                // failed lookup or invalid cast never reaches the caller.
                return new ErrorResult(e);
            }
        }

        /// <summary>
        /// The module is let go (016's proxy disposes it with the screens manager).
        /// </summary>
        public void Dispose() => _adapter.Dispose();

        /// <summary>
        /// Only broadcasts the toolbar command's id; whoever listens for
        /// HostToolbarCommandExecutedMessage does the work, and the result is success even if no
        /// one does.
        /// </summary>
        private CommandResult HandleToolbarCommand(ExecuteToolbarCommand toolbarCommand)
        {
            _messenger.Send(new HostToolbarCommandExecutedMessage(toolbarCommand.CommandUniqueId));
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleRedo(RedoCommand redo)
        {
            // Redo and undo are scoped to one document by its id, and the screen that owns that id
            // is expected to react to the message.
            _messenger.Send(new ScreenRedoCommandMessage(redo.DocumentUId));
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleUndo(UndoCommand undo)
        {
            _messenger.Send(new ScreenUndoCommandMessage(undo.DocumentUId));
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleDeserialize(DeserializeCommand command)
        {
            // The location is stored on the adapter before deserializing, so this call and later
            // commands such as Build see the new package location.
            _adapter.DevicePackageLocation = command.DevicePackageLocation;
            // The data is deserialized into the internal tree, and that tree is then converted
            // into the context tree type the host understands, together with the adapter's host.
            return new DeserializeResult(
                InnerTreeToContextTreeConverter.Convert(
                    _deserializeVisualizationTreeService.Deserialize(_adapter,
                                                                     command.EventAggregator,
                                                                     command.Host, 
                                                                     Translator.To(command.DisplayDescriptor,
                                                                                   command.DevicePackageLocation, 
                                                                                   command.ImagePackagePath),
                                                                     command.Data),
                    _adapter.VisualizationHost));
        }

        private CommandResult HandleSerialize(SerializeCommand command)
        {
            try
            {
                // The tree is built before serializing, which refreshes resources first.
                _adapter.Build();
            }
            catch (Jalmenex.BinaryVisualizationFormat.Application.Exceptions.VisuResourcesUpdateFailedException e)
            {
                // A resource-update failure only shows a warning dialog and serialization still
                // goes ahead; any other build exception aborts the command and Handle returns it
                // as an ErrorResult.
                _messageBoxService.Show(e.Message, Properties.Resources.JalmenexLogicTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
            }
            // The serialized bytes are copied into an array so the result does not depend on the
            // tree's later state.
            return new SerializeResult(_adapter.VisualizationTree.Serialize().ToArray());
        }

        private CommandResult HandlePastFromClipboard(PasteFromClipboardCommand pasteFromClipboard)
        {
            try
            {
                // The paste command is taken from the tree's command repository and runs on the
                // selected nodes like copy and delete.
                var pasteCommand = _adapter.VisualizationTree.TreeCommandsRepository.PasteNodeCommand;
                return ExecuteCommandOnNodes(pasteFromClipboard.SelectedNodeUniqueIds, pasteCommand);
            }
            catch (ScreenTypeMismatchException e)
            {
                // A paste onto an incompatible screen type is reported through the host's error
                // notification, and the command still returns success so the host does not treat
                // it as a failed call.
                _adapter.VisualizationHost.NotifyOnVisualizationError(e.Message);
                return SuccessfulResult.Instance;
            }
        }

        private CommandResult HandleCopyToClipboard(CopyToClipboardCommand copyToClipboard)
        {
            // Copy and delete share ExecuteCommandOnNodes, which resolves the ids against the
            // current tree.
            var copyCommand = _adapter.VisualizationTree.TreeCommandsRepository.CopyNodeCommand;
            return ExecuteCommandOnNodes(copyToClipboard.SelectedNodeUniqueIds, copyCommand);
        }

        private CommandResult HandleRemoveNode(RemoveNodeFromTreeCommand removeNodeFromTree)
        {
            var deleteCommand = _adapter.VisualizationTree.TreeCommandsRepository.DeleteNodeCommand;
            return ExecuteCommandOnNodes(removeNodeFromTree.SelectedNodeUniqueIds, deleteCommand);
        }

        /// <summary>
        /// Each selected id is looked up in the tree. The tree command runs only when its
        /// CanExecute accepts the resulting nodes.
        /// </summary>
        private CommandResult ExecuteCommandOnNodes(IEnumerable<Guid> selectedNodeUniqueIds, ITreeNodeCommand treeCommand)
        {
            var nodesToAffect =  selectedNodeUniqueIds.Select(_adapter.VisualizationTree.GetNodeById).NotNull();
            // When CanExecute refuses the nodes, nothing runs and the result is still success, so
            // callers cannot tell a skipped command from a completed one.
            if (treeCommand.CanExecute(nodesToAffect)) treeCommand.Execute(nodesToAffect);
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleMoveNode(MoveTreeNodeCommand moveNode)
        {
            // The tree performs the move itself, with the insertion position relative to the new
            // parent. Failures surface as exceptions that Handle converts.
            _adapter.VisualizationTree.MoveNode(moveNode.MovingNodeUniqueId,
                                                moveNode.ParentNodeUniqueId,
                                                moveNode.InsertionPosition);
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleCanMoveNode(CanMoveTreeNodeCommand moveNode)
        {
            // Answers the same question as HandleMoveNode without changing the tree, so the host
            // can ask before it calls move.
            return new CanMoveTreeNodeResult(_adapter.VisualizationTree.CanMoveNode(moveNode.MovingNodeUniqueId, 
                                                                                    moveNode.ParentNodeUniqueId, 
                                                                                    moveNode.InsertionPosition));
        }

        private CommandResult HandleLibraryComponents(GetLibraryComponentsCommand command)
        {
            // Each group is converted together with its children.
            LibraryGroupDescriptor Convert(Models.LibraryGroup descriptor) => new(descriptor.Name, 
                                                                                  descriptor.Image,
                                                                                  descriptor.SmallImage,
                                                                                  descriptor.Children.Select(ConvertElement));

            // Maps one library element to the descriptor type the host understands, keeping icon,
            // thumbnail, title, description and prototype.
            LibraryElementDescriptor ConvertElement(Models.LibraryElement descriptor) => new(descriptor.IconImage,
                                                                                             descriptor.ThumbnailImage,
                                                                                             descriptor.LibraryELementTitle,
                                                                                             descriptor.LibraryElementDescription,
                                                                                             descriptor.Prototype);

            // Select is lazy, so the groups and their children are converted when the result is
            // enumerated, not inside this handler.
            return new GetLibraryComponentsResult(_adapter.LibraryGroupDescriptors.Select(Convert));
        }

        private CommandResult HandleImportStyleToProject(ImportStyleToProjectCommand command)
        {
            // A false return from the import becomes an ErrorResult with InvalidDataException, and
            // the host project is notified only on success.
            if (_importStyleToProjectService.Import(command.StyleFileData))
            {
                ((IHostProject)_adapter.VisualizationHost)?.NotifyOnVisualizationChanges(affectsProgram: false);
                return SuccessfulResult.Instance;
            }

            return new ErrorResult(new InvalidDataException("Style import failed"));
        }

        private CommandResult HandleCheckStyleExistsInProject(CheckStyleExistsInProjectCommand command)
        {
            // A style counts as present only when both its unique id and its modification label
            // match, so the same style with a different label returns false.
            return new CheckStyleExistsInProjectResult(
                _styleRepository.LoadAll().Any(item => item.UniqueId == command.StyleUniqueId && 
                                                       item.ModificationLabel == command.StyleModificationLabel));
        }

        private CommandResult HandleSetEditorScale(SetEditorScaleCommand command)
        {
            // First throws when no screen node has the document id; Handle then returns that
            // InvalidOperationException as an ErrorResult.
            var currentScreen = _adapter.VisualizationTree.ScreenNodes.First(n => n.Id == command.DocumentUniqueId);
            currentScreen.Editor.Scale = command.ScaleValue;
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleUpdateGridSettings(UpdateGridSettingsCommand command)
        {
            // The grid settings are set through the VisualEditorViewModel type, not on one screen,
            // so they apply to every editor that reads ScreenGrid, not just the active document.
            VisualEditorViewModel.ScreenGrid.IsGridVisible = command.IsGridVisible;
            VisualEditorViewModel.ScreenGrid.GridStep = command.GridStep;
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleAllocatedMemorySize(GetAllocatedMemorySizeCommand command)
        {
            var result = _adapter.CalculateDeviceMemoryUsage();
            // The compiler's RAM type is mapped to the host's storage enum, and any value other
            // than System or External throws NotImplementedException, which Handle turns into an
            // ErrorResult.
            return new GetAllocatedMemorySizeResult(result.RomSize, result.RamSize, result.ResourcesRomSize, result.RamType switch
            {
                Compilation.MemoryType.System => RamStorageType.System,
                Compilation.MemoryType.External => RamStorageType.External,
                _ => throw new NotImplementedException(result.RamType.ToString())
            });
        }

        private CommandResult HandleBuild(BuildCommand command)
        {
            // Builds the visualization and reports each resource with its target address, a copied
            // byte array and its name, plus the variable links for the host to apply.
            var manager = _adapter.Build();
            // Both Select calls are deferred, so the resource bytes are copied and the links
            // created when the host enumerates the result, not inside this handler.
            return new BuildResult(manager.Resources.Select(r => new DeviceResource(r.TargetAddress, r.Resource.ToArray(), r.Name)),
                                   manager.Links.Select(l => new LinkToVariable(l.Variable, l.TargetContainer, l.NodeIndexToLink)));
        }

        private CommandResult HandleExecute(ExecuteNodeCommand command)
        {
            var treeNodes = command.TreeNodeUniqueIds.Select(_adapter.VisualizationTree.GetNodeById).NotNull();
            // An unknown command id yields null, and then nothing runs but success is still
            // returned.
            var nodeCommand = _adapter.VisualizationTree.TreeCommandsRepository.GetCommandById(command.CommandUniqueId);
            // Unlike ExecuteCommandOnNodes, CanExecute is not consulted here, so the host is
            // expected to have checked it through GetCommandState first.
            nodeCommand?.Execute(treeNodes);
            return SuccessfulResult.Instance;
        }

        private GetCommandStateResult HandleCommandState(GetCommandState command)
        {
            var treeNodes = command.NodeUniqueIds.Select(_adapter.VisualizationTree.GetNodeById).NotNull();
            // The comparison with true maps both an unknown command id (null) and a refusing
            // CanExecute to false, so the result is always a plain bool.
            return new GetCommandStateResult(_adapter.VisualizationTree
                                                     .TreeCommandsRepository
                                                     .GetCommandById(command.CommandUniqueId)?
                                                     .CanExecute(treeNodes) == true);
        }

        private LoadDefaultTreeResult HandleDefaultTree(LoadDefaultTreeCommand command)
        {
            // As in HandleDeserialize, the package location is stored before the default tree is
            // created from the translated display descriptor.
            _adapter.DevicePackageLocation = command.DevicePackageLocation;
            return new LoadDefaultTreeResult(InnerTreeToContextTreeConverter.Convert(
                                                 _adapter.CreateDefaultVisualTree( command.EventAggregator,
                                                                                   command.Host,
                                                                                   Translator.To(command.DisplayDescriptor,
                                                                                                 command.DevicePackageLocation,
                                                                                                 command.ImagePackagePath)),
                                                 _adapter.VisualizationHost));
        }

        private CommandResult HandleReleaseVisualizationResources(ReleaseVisualizationResourcesCommand command)
        {
            // Release and reload are paired: the first frees the visualization resources and the
            // second loads them again, each through the same resource manager.
            _manageVisualizationResources.DisposeResources();
            return SuccessfulResult.Instance;
        }

        private CommandResult HandleReloadVisualizationResources(ReloadVisualizationResourcesCommand command)
        {
            _manageVisualizationResources.ReloadResources();
            return SuccessfulResult.Instance;
        }
        
        private CommandResult HandleUpdateByDisplayData(UpdateByDisplayDataCommand command)
        {
            /*
             * Этот код необходим для обновления текущего отображения согласно новым данным.
             */

            var displayEditorConfiguration =
                _loadDeviceEditorConfigurationService.LoadFromFile(Path.Combine(command.BinTemporaryPath,
                    command.AdditionalConfigurationFileName));

            // Only a graphic screen configuration can drive button and display updates, and any
            // other type throws InvalidOperationException, which Handle turns into an ErrorResult.
            if (displayEditorConfiguration is not GraphicScreenEditorConfiguration graphicScreenEditorConfiguration)
                throw new InvalidOperationException();

            // This can be null when the tree has no BaseScreenEditorModel screen, and then the
            // resize step below is skipped.
            var currentScreen = _adapter.VisualizationTree.Screens.OfType<BaseScreenEditorModel>().FirstOrDefault();

            // The descriptor's sizes are cast to uint to match the screen model, so a width of 480
            // becomes 480u.
            uint newWidth = (uint)command.DisplayDescriptor.Width;
            uint newHeight = (uint)command.DisplayDescriptor.Height;

            // Buttons are updated on all user screens that are VisualEditorModel instances, and
            // the editor is then sent the new button set. An aborted update becomes an ErrorResult
            // rather than an exception.
            CommandResult TryUpdateButtons()
            {
                try
                {
                    _updateDeviceButtonsService.UpdateByDeviceConfiguration(_adapter.VisualizationTree.UserScreens.OfType<VisualEditorModel>(),
                        graphicScreenEditorConfiguration);
                    _messenger.Send(new UpdateDeviceButtonsMessage(graphicScreenEditorConfiguration.DeviceButtons));
                }
                catch (OperationAbortedException e)
                {
                    return new ErrorResult(e);
                }

                return SuccessfulResult.Instance;
            }

            // This reads currentScreen without a null check, so it is only called after the null
            // test on the same line as the resize.
            bool AreDisplaysOfDifferentSizes() => newWidth != currentScreen.Width || newHeight != currentScreen.Height;

            // Resizing touches three places in order: controls on the editor screens, the stored
            // screen dimensions, then controls in the simulation manager.
            void UpdateDisplay()
            {
                _rearrangeControlsService.RearrangeByScreenDimensions(_adapter.VisualizationTree.Screens, newWidth, newHeight);
                _updateScreenDimensions.UpdateScreenDimensions(newWidth, newHeight);
                _rearrangeControlsServiceInSimulation.RearrangeByScreenDimensions(_simulationManagerProvider.GetSimulationManager(),
                    newWidth, newHeight);
            }

            // A failed button update returns at once, so no resize is done and none of the
            // messages below are sent.
            if (TryUpdateButtons() is ErrorResult errorResult)
            {
                return errorResult;
            }

            // For example, with a current screen of 320 by 240 and a new descriptor of 480 by 272,
            // the sizes differ and controls are rearranged; with an equal size, this step is
            // skipped.
            if (currentScreen != null && AreDisplaysOfDifferentSizes()) UpdateDisplay();
            // The target-change and display-configuration messages are sent whether or not a
            // resize happened.
            _messenger.Send(new DeviceTargetChangedMessage(command.BinTemporaryPath));
            _messenger.Send(new UpdateDisplayConfigurationMessage(Translator.To(command.DisplayDescriptor,
                    command.DevicePackageLocation,
                    command.ImagePackagePath), 
                graphicScreenEditorConfiguration));
            // The screen history is cleared last, after buttons, sizes and configuration have been
            // updated.
            _messenger.Send(new CleanScreenHistoryCommand());

            return SuccessfulResult.Instance;
        }
    }
}
