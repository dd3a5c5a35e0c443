/*
 * Tree command that opens the screen transitions editor for one screen node. It is enabled only
 * when exactly one node is selected, that node is a screen, and the project holds more than one
 * user screen. Execute passes the node and the injected services to
 * TransitionsEditor.EditTransitions without keeping any state of its own.
 */
using System;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions.Editor;
using Jalmenex.LibraryGraphDisplay.Tree;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    public class OpenScreensTransitionsEditorCommand : BaseCommand
    {
        private readonly IVariableSelector _variableSelector;
        private readonly ITransitionsRepository _transitionsRepository;
        private readonly IVisualizationRoot _visualizationRoot;
        private readonly IHostVariableManager _hostVariableManager;
        private readonly IMessenger _messenger;

        public OpenScreensTransitionsEditorCommand(
            IVariableSelector variableSelector,
            ITransitionsRepository transitionsRepository,
            IVisualizationRoot visualizationRoot,
            IHostVariableManager hostVariableManager,
            IMessenger messenger)
            : base(
                Properties.Resources.TransitionsEdit,
                Properties.Resources.TransitionsEdit)
        {
            // Each dependency is rejected when null, so a missing service fails at construction
            // rather than when the editor is opened.
            _variableSelector =
                variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
            _transitionsRepository = transitionsRepository ??
                                     throw new ArgumentNullException(nameof(transitionsRepository));
            _visualizationRoot = visualizationRoot ??
                                 throw new ArgumentNullException(nameof(visualizationRoot));
            _hostVariableManager = hostVariableManager ??
                                            throw new ArgumentNullException(nameof(hostVariableManager));
            _messenger = messenger ??
                         throw new ArgumentNullException(nameof(messenger));
        }

        public override bool CanExecute(ITreeNode node)
        {
            return node is IScreenTreeNodeModel screenTreeNodeModel &&
                   IsMultipleScreensInProject();

            bool IsMultipleScreensInProject()
            {
                // Counts every user screen in the project: two screens enable the command, one
                // does not.
                return _visualizationRoot.UserScreenNodes.Count() > 1;
            }
        }

        public override bool CanExecute(System.Collections.Generic.IEnumerable<ITreeNode> nodes)
        {
            // Count is checked first, so Single runs only on a one-element sequence and cannot
            // throw here.
            return nodes.Count() == 1 && CanExecute(nodes.Single());
        }

        public override void Execute(ITreeNode node)
        {
            // The cast relies on CanExecute having been checked; a node that is not a screen node
            // throws InvalidCastException here.
            var usedScreenTreeNodeModel = (IScreenTreeNodeModel)node;

            TransitionsEditor.EditTransitions(
                _variableSelector,
                _transitionsRepository,
                _visualizationRoot,
                usedScreenTreeNodeModel,
                _hostVariableManager,
                _messenger);
        }

        public override void Execute(System.Collections.Generic.IEnumerable<ITreeNode> nodes)
        {
            // Uses the first node and ignores the rest, relying on CanExecute having limited the
            // selection to one.
            Execute(nodes.First());
        }
    }
}
