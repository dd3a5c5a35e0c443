/*
 * Opens the screen transitions editor for one focused screen. The constructor requires the
 * variable selector, transitions repository, visualization root, host variable manager and
 * messenger to be non-null, and all of them are handed to the editor. The command is enabled only
 * for a single selected screen node and only while the visualization root holds more than one user
 * screen, so with one screen it stays disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions.Editor;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    public class OpenScreensTransitionsEditorCommand : BaseCommand
    {
        private readonly IVariableSelector _variableSelector;
        private readonly ITransitionsRepository _transitionsRepository;
        private readonly IVisualizationRoot _visualizationRoot;
        private readonly IHostVariableManager _hostVariableManager;
        private readonly IMessenger _messenger;

        public OpenScreensTransitionsEditorCommand(IVariableSelector variableSelector,
            ITransitionsRepository transitionsRepository, IVisualizationRoot visualizationRoot, IHostVariableManager hostVariableManager, IMessenger messenger) :
            base(Resources.TransitionsEdit, Resources.TransitionsEdit, null)
        {
            _variableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
            _transitionsRepository = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository));
            _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
            _hostVariableManager = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
        }

        public override bool CanExecute(ITreeNode node)
        {
            bool IsMultipleScreensInProject()
            {
                return _visualizationRoot.UserScreenNodes.Count() > 1;
            }

            return (node is IScreenTreeNodeModel && IsMultipleScreensInProject());
        }

        /// <summary>
        /// Any selection other than exactly one node disables the command, even if each node would
        /// qualify on its own.
        /// </summary>
        public override bool CanExecute(IEnumerable<ITreeNode> nodes) =>
            nodes.Count() == 1 && CanExecute(nodes.Single());

        public override void Execute(ITreeNode node)
        {
            // Execute relies on CanExecute having been checked: the cast throws
            // InvalidCastException for a non-screen node.
            var focusedScreen = (IScreenTreeNodeModel)node;

            TransitionsEditor.EditTransitions(_variableSelector, _transitionsRepository, _visualizationRoot,
               focusedScreen, _hostVariableManager, _messenger);
        }

        public override void Execute(IEnumerable<ITreeNode> nodes)
        {
            // Only the first node is used; CanExecute already limits the selection to one, and an
            // empty sequence makes First throw.
            Execute(nodes.First());
        }
    }
}
