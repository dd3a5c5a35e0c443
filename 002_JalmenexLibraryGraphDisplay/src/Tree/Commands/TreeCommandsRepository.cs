/*
 * Builds the tree's eight node commands from the dependencies passed in and exposes each one as a
 * property, also keeping them in one array for lookup by Id. Most constructor arguments are only
 * handed on to the commands. The style services, style repository, display data, root, dialog
 * service and host are kept because the styles editor command receives
 * OpenVisualizationStylesEditor as its delegate. That method assembles the styles editor each time
 * it runs.
 */
using Jalmenex.LibraryGraphDisplay.Persistency;
using System;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.General;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Styles;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Services;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    internal class TreeCommandsRepository : ITreeCommandsRepository
    {
        /// <summary>
        /// Holds the same instances as the properties, in construction order, and is searched by
        /// GetCommandById.
        /// </summary>
        private readonly IEnumerable<ITreeNodeCommand> _commands;
        private readonly ICreateDefaultStyleService _createDefaultStyleService;
        private readonly IDuplicateStyleService _duplicateStyleService;
        private readonly IChangeVisualizationStyleService _changeStyleService;
        private readonly IStyleRepository _styleRepository;
        private readonly IControlDisplayDataProvider _controlDisplayData;
        /// <summary>
        /// Shared with the paste and transitions commands, and also given to the styles presenter
        /// and the preview renderer.
        /// </summary>
        private readonly IVisualizationRoot _visualizationRoot;
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IHost _host;

        public TreeCommandsRepository(IHost host, IPersistencyModelSerializer serializer,
            Action<ITreeNode> createScreen,
            Action<ITreeNode> createGroup, Action<ITreeNode, ITreeNode> addModel, Action<ITreeNode> nodeDeleted,
            IMessenger messenger, IClipboardTool clipboardTool, IVariableSelector variableSelector,
            ITransitionsRepository transitionsRepository, IVisualizationRoot visualizationRoot,
            IHostVariableManager hostVariableManager,
            ISpecification<VisualControlModel> controlOutOfScreenSpecification, IDialogMessageService dialogMessageService,
            ICreateDefaultStyleService createDefaultStyleService, IDuplicateStyleService duplicateStyleService,
            IChangeVisualizationStyleService changeStyleService,
            IStyleRepository styleRepository, IControlDisplayDataProvider controlDisplayData)
        {
            _createDefaultStyleService = createDefaultStyleService;
            _duplicateStyleService = duplicateStyleService;
            _changeStyleService = changeStyleService;
            _styleRepository = styleRepository;
            _controlDisplayData = controlDisplayData;
            _visualizationRoot = visualizationRoot;
            _dialogMessageService = dialogMessageService;
            _host = host;
            // The add screen and add group commands each receive the host and their creation
            // callback. The nodeDeleted callback goes to the delete command, and addModel becomes
            // the paste command's way of inserting nodes into the tree.
            AddScreenCommand = new AddScreenCommand(host, createScreen);
            AddGroupCommand = new AddGroupCommand(host, createGroup);
            // The host serves as both the project argument and the tree manager argument of the
            // delete command.
            DeleteNodeCommand = new DeleteNodeCommand(host, host,
                nodeDeleted, messenger);
            CopyNodeCommand = new CopyNodeCommand(serializer, clipboardTool);
            PasteNodeCommand = new PasteNodeCommand(serializer, addModel,
                clipboardTool, visualizationRoot, messenger, controlOutOfScreenSpecification, dialogMessageService);
            OpenEditorCommand = new OpenInEditorScreenCommand(host);
            OpenScreensTransitionsEditorCommand = new OpenScreensTransitionsEditorCommand(variableSelector,
                transitionsRepository, visualizationRoot, hostVariableManager, messenger);

            // A method group is passed, so the styles command calls back into this repository, and
            // the stored style dependencies are read only when the editor is opened.
            OpenVisualizationStylesEditorCommand = new OpenVisualizationStylesEditorCommand(OpenVisualizationStylesEditor);

            _commands = new ITreeNodeCommand[]
            {
                AddScreenCommand, AddGroupCommand, DeleteNodeCommand, CopyNodeCommand,
                PasteNodeCommand, OpenEditorCommand, OpenScreensTransitionsEditorCommand, OpenVisualizationStylesEditorCommand
            };
        }

        public ITreeNodeCommand CopyNodeCommand { get; }
        public ITreeNodeCommand PasteNodeCommand { get; }
        public ITreeNodeCommand AddScreenCommand { get; }
        public ITreeNodeCommand AddGroupCommand { get; }
        public ITreeNodeCommand DeleteNodeCommand { get; }
        public ITreeNodeCommand OpenEditorCommand { get; }
        public ITreeNodeCommand OpenScreensTransitionsEditorCommand { get; }
        public ITreeNodeCommand OpenVisualizationStylesEditorCommand { get; }

        public ITreeNodeCommand GetCommandById(Guid id)
        {
            // Returns the first command whose Id matches, or null when none does.
            return _commands.FirstOrDefault(c => c.Id == id);
        }

        /// <summary>
        /// Each call creates fresh delete, export and import services, using new save and open file
        /// dialog services that share the style file filter, plus a preview renderer for export. It
        /// then builds a presenter that also receives the focused style Id, which may be null.
        /// </summary>
        private void OpenVisualizationStylesEditor(Guid? focusedStyleId)
        {
            var preparationDeleteStyle = new DeleteStyleService(_dialogMessageService, _styleRepository, _host);
            var preparationExportStyle = new ExportStyleService(_dialogMessageService, _styleRepository, new SaveFileDialogService(Properties.Resources.VisualizationStyleExportToFile, Properties.Resources.VisualizationStyleFileFilter), new StylePreviewImageRenderer(_visualizationRoot, _controlDisplayData, _dialogMessageService));
            var preparationImportStyle = new ImportStyleService(_dialogMessageService, _styleRepository, new OpenFileDialogService(Properties.Resources.VisualizationStyleImportFromFile, Properties.Resources.VisualizationStyleFileFilter), new DefaultStyleProvider(), _host);
            var presenter = new VisualizationStylesEditorPresenter(_createDefaultStyleService, _duplicateStyleService, _changeStyleService,
                preparationDeleteStyle, _styleRepository, _visualizationRoot, _controlDisplayData, _dialogMessageService, preparationExportStyle, preparationImportStyle, focusedStyleId);
            var editor = new VisualizationStylesEditorWindow { DataContext = presenter };
            // ShowDialog opens the window modally and returns only after it is closed, so the
            // calling command completes when the editor is dismissed.
            editor.ShowDialog();
        }
    }
}
