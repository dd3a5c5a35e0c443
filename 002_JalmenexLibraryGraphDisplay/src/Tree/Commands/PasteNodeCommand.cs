/*
 * Pastes screens copied by the copy command into a user group. The clipboard text stored under
 * CopyScreensFormat is deserialized against the visualization root into screen nodes. These are
 * attached to the group, registered in the tree and renamed where their titles clash. Controls
 * matched by the out-of-screen specification are then removed, and the remaining controls are
 * announced through a ControlsAddedMessage; at most one warning dialog is shown if any were
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.General;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Messages;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    internal class PasteNodeCommand : BaseCommand
    {
        private readonly IPersistencyModelSerializer _serializer;
        private readonly Action<ITreeNode, ITreeNode> _addToTree;
        private readonly IClipboardTool _clipboardTool;
        private readonly IVisualizationRoot _visualizationRoot;
        private readonly IMessenger _messenger;
        private readonly ISpecification<VisualControlModel> _controlOutOfScreenSpecification;
        private readonly IDialogMessageService _dialogMessageService;

        public PasteNodeCommand(IPersistencyModelSerializer serializer,
            Action<ITreeNode, ITreeNode> addToTree, IClipboardTool clipboardTool, IVisualizationRoot visualizationRoot,
            IMessenger messenger, ISpecification<VisualControlModel> controlOutOfScreenSpecification,
            IDialogMessageService dialogMessageService) :
            base(Properties.Resources.Paste, Properties.Resources.Paste, null)
        {
            _serializer = serializer;
            _addToTree = addToTree;
            _clipboardTool = clipboardTool;
            _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
            _messenger = messenger;
            _controlOutOfScreenSpecification = controlOutOfScreenSpecification;
            _dialogMessageService = dialogMessageService;
        }

        public override bool CanExecute(ITreeNode node) => node is UserGroupNode && _clipboardTool.ContainsData(CopyScreensFormat);

        public override bool CanExecute(IEnumerable<ITreeNode> nodes)
        {
            var nodesList = nodes.ToList();
            // Only a single selected user group is a valid target; Execute on a collection uses
            // Single and throws for any other count.
            return nodesList.Count == 1 && CanExecute(nodesList.Single());
        }

        public override void Execute(ITreeNode node)
        {
            // Calling Execute without a valid target, or with no screens on the clipboard, throws
            // an ArgumentException rather than doing nothing.
            if (!CanExecute(node))
            {
                throw new ArgumentException(Properties.Resources.WrongTreeNodeType);
            }

            if (node is not UserGroupNode nodeForCopingTo || !_clipboardTool.ContainsData(CopyScreensFormat))
            {
                return;
            }

            var nodesList = _serializer.DeserializeScreens((string)_clipboardTool.GetData(CopyScreensFormat), _visualizationRoot).Screens.ToList();
            // All pasted screens join the group's Children before any renaming, so titles are
            // checked against the existing children and against each other.
            nodesList.ForEach(nodeForCopingTo.AddChild);

            foreach (var n in nodesList)
            {
                _addToTree.Invoke(n, nodeForCopingTo);
                UpdateNodesNamesForUniqueness(n, nodeForCopingTo);
            }

            RemoveOutOfScreenControls(nodesList);
            // Controls are collected after the removal step, so the message lists only the Ids of
            // controls that remained on the pasted screens.
            var addedControls = nodesList.SelectMany(screen => screen.ScreenModel.ControlElements).ToArray();
            _messenger.Send(new ControlsAddedMessage(addedControls.Select(item => item.Id)));
        }

        public override void Execute(IEnumerable<ITreeNode> nodes) => Execute(nodes.Single());

        /// <summary>
        /// A clashing title gets the CopyOfEntity text in parentheses appended and is rechecked
        /// until it is unique. For example, pasting Main into a group that holds Main and Main(X),
        /// with X being that text, gives Main(X)(X). Children are then checked the same way against
        /// their own siblings.
        /// </summary>
        private static void UpdateNodesNamesForUniqueness(ITreeNode node, ITreeNode parent)
        {
            if (parent.Children
                .Where(c => c != node)
                .Any(c => c.Title == node.Title))
            {
                node.Title += "(" + Properties.Resources.CopyOfEntity + ")";
                UpdateNodesNamesForUniqueness(node, parent);
            }

            foreach (var child in node.Children)
            {
                UpdateNodesNamesForUniqueness(child, node);
            }
        }

        private void RemoveOutOfScreenControls(IEnumerable<UserScreenNode> screens)
        {
            var controlsHasBeenRemoved = false;

            foreach (var screen in screens)
            {
                var controlsOutOfScreen = screen.ScreenModel.ControlElements.OfType<VisualControlModel>()
                    .Where(_controlOutOfScreenSpecification.IsSatisfied).ToList();

                if (controlsOutOfScreen.Count == 0)
                {
                    continue;
                }

                // Matching controls are deleted only from screen models that implement
                // IControlHost, and only then is the warning flag set.
                if (screen.ScreenModel is IControlHost ctrlHost)
                {
                    ctrlHost.DeleteControls(controlsOutOfScreen);
                    controlsHasBeenRemoved = true;
                }
            }

            // The warning is raised once after all screens are processed, not once per screen.
            if (controlsHasBeenRemoved)
            {
                _dialogMessageService.Show(Properties.Resources.CantPasteControlBecauseOfScreenSize,
                    Properties.Resources.JalmenexLogicTitle, MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
        }
    }
}
