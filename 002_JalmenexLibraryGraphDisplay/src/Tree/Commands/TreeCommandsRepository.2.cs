/*
 * Builds the fixed set of tree node commands from shared collaborators and exposes them both as
 * named properties and by id. Each command receives only the services it needs: PasteNodeCommand
 * gets the tree-adding callback and the out-of-screen rule, while the transitions editor command
 * gets the variable and transition services. GetCommandById searches the same six instances that
 * are created here, in array order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using DomainTemplates;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.Tree.Commands;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    internal class TreeCommandsRepository : ITreeCommandsRepository
    {
        /// <summary>
        /// Lookup list for GetCommandById; it does not change after construction.
        /// </summary>
        private readonly IEnumerable<ITreeNodeCommand> _commands;

        public TreeCommandsRepository(
            IHost host,
            IPersistencyModelSerializer serializer,
            Action<ITreeNode> createScreen,
            Action<ITreeNode, ITreeNode> addModel,
            Action<ITreeNode> nodeDeleted,
            IMessenger messenger,
            IClipboardTool clipboardTool,
            IVariableSelector variableSelector,
            ITransitionsRepository transitionsRepository,
            IVisualizationRoot visualizationRoot,
            IHostVariableManager hostVariableManager,
            ISpecification<VisualControlModel> controlOutOfScreenSpecification,
            IDialogMessageService dialogMessageService)
        {
            this.AddScreenCommand = new AddScreenCommand(host, createScreen);
            // The same host object fills both of DeleteNodeCommand's first two parameters.
            this.DeleteNodeCommand = new DeleteNodeCommand(host, host, nodeDeleted, messenger);
            this.CopyNodeCommand = new CopyNodeCommand(serializer, clipboardTool);
            this.PasteNodeCommand = new PasteNodeCommand(
                serializer,
                addModel,
                clipboardTool,
                visualizationRoot,
                messenger,
                controlOutOfScreenSpecification,
                dialogMessageService);
            this.OpenEditorCommand = new OpenInEditorScreenCommand(host);
            this.OpenScreensTransitionsEditorCommand = new OpenScreensTransitionsEditorCommand(
                variableSelector,
                transitionsRepository,
                visualizationRoot,
                hostVariableManager,
                messenger);

            // The array holds the same instances that are assigned to the properties, so a command
            // found by id is the object its property exposes.
            _commands = new[]
            {
                this.AddScreenCommand,
                this.DeleteNodeCommand,
                this.CopyNodeCommand,
                this.PasteNodeCommand,
                this.OpenEditorCommand,
                this.OpenScreensTransitionsEditorCommand
            };
        }

        public ITreeNodeCommand CopyNodeCommand { get; }
        public ITreeNodeCommand PasteNodeCommand { get; }
        public ITreeNodeCommand AddScreenCommand { get; }
        public ITreeNodeCommand DeleteNodeCommand { get; }
        public ITreeNodeCommand OpenEditorCommand { get; }
        public ITreeNodeCommand OpenScreensTransitionsEditorCommand { get; }

        public ITreeNodeCommand GetCommandById(Guid id)
        {
            // Returns the first command in array order whose Id matches, or null when none does.
            return _commands.FirstOrDefault(c => c.Id == id);
        }
    }
}
