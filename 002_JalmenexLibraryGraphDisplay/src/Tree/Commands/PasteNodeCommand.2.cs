/*
 * Pastes screens copied to the clipboard into a user group node of the tree. Execute deserializes
 * the clipboard text into screen nodes, attaches all of them to the group, passes each to the tree
 * callback and renames titles that clash with siblings, recursively down each screen's children.
 * It then deletes the pasted controls that the out-of-screen specification matches, warns once if
 * any were removed, and sends the ids of the remaining controls through the messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using DomainTemplates;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    internal class PasteNodeCommand : BaseCommand
    {
        private readonly IPersistencyModelSerializer _serializer;
        /// <summary>
        /// Callback that receives each pasted node and its parent group; it is called after the
        /// node is already a child of that group.
        /// </summary>
        private readonly Action<ITreeNode, ITreeNode> _addToTree;
        private readonly IClipboardTool _clipboardTool;
        private readonly IVisualizationRoot _visualizationRoot;
        private readonly IMessenger _messenger;
        private readonly ISpecification<VisualControlModel> _controlOutOfScreenSpecification;
        private readonly IDialogMessageService _dialogMessageService;

        public PasteNodeCommand(
            IPersistencyModelSerializer serializer,
            Action<ITreeNode, ITreeNode> addToTree,
            IClipboardTool clipboardTool,
            IVisualizationRoot visualizationRoot,
            IMessenger messenger,
            ISpecification<VisualControlModel> controlOutOfScreenSpecification,
            IDialogMessageService dialogMessageService)
            : base(
                Properties.Resources.Paste,
                Properties.Resources.Paste)
        {
            _serializer = serializer;
            _addToTree = addToTree;
            _clipboardTool = clipboardTool;
            _visualizationRoot = visualizationRoot ??
                                 throw new ArgumentNullException(nameof(visualizationRoot));
            _messenger = messenger;
            _controlOutOfScreenSpecification = controlOutOfScreenSpecification;
            _dialogMessageService = dialogMessageService;
        }

        public override bool CanExecute(ITreeNode node)
        {
            // Enabled only for a user group node, and only while the clipboard holds data in the
            // screens format.
            return node is UserGroupNode && _clipboardTool.ContainsData(CopyScreensFormat);
        }

        public override bool CanExecute(IEnumerable<ITreeNode> nodes)
        {
            var nodesList = nodes.ToList();
            return nodesList.Count == 1 && CanExecute(nodesList.Single());
        }

        public override void Execute(ITreeNode node)
        {
            // Calling Execute on a node that fails CanExecute counts as a caller error and throws.
            if (!CanExecute(node))
            {
                throw new ArgumentException(Properties.Resources.WrongTreeNodeType);
            }

            if (node is not UserGroupNode selectedUserGroupTreeNodeModel ||
                !_clipboardTool.ContainsData(CopyScreensFormat))
            {
                return;
            }

            // Clipboard data in this format is read as a string and deserialized against the
            // visualization root.
            var copiedScreens = _serializer.DeserializeScreens((string)_clipboardTool.GetData(CopyScreensFormat),
                _visualizationRoot);

            var screensFoAdd = copiedScreens.Screens.ToList();
            // All screens become children before any rename, so pasted screens are compared with
            // each other as well as with the existing siblings.
            screensFoAdd.ForEach(screen => selectedUserGroupTreeNodeModel.AddChild(screen));
            foreach (var node1 in screensFoAdd)
            {
                _addToTree(node1, selectedUserGroupTreeNodeModel);
                UpdateNodesNamesForUniqueness(node1, selectedUserGroupTreeNodeModel);
            }

            // Removal runs before the controls are collected, so the message below lists only the
            // controls that remain.
            RemoveOutOfScreenControls(screensFoAdd);

            var controlsToAdd = screensFoAdd
                    .SelectMany(screen =>
                        ((IGraphicScreen)screen.ScreenModel).ControlElements).ToArray();
            _messenger.Send(new ControlsAddedMessage(controlsToAdd.Select(item => item.Id)));
        }

        public override void Execute(IEnumerable<ITreeNode> nodes)
        {
            // Single throws unless exactly one node is passed.
            Execute(nodes.Single());
        }

        private static void UpdateNodesNamesForUniqueness(ITreeNode node, ITreeNode parent)
        {
            // Compares the node against its siblings but not against itself; on a clash the copy
            // suffix is appended and the check repeats. With siblings Main and Main(c), where c is
            // the localized copy text, a pasted Main becomes Main(c) and then Main(c)(c).
            if (parent.Children.Where(c => c != node).Any(c => c.Title == node.Title))
            {
                node.Title = node.Title + "(" + Properties.Resources.CopyOfEntity + ")";
                UpdateNodesNamesForUniqueness(node, parent);
            }

            // Then each child's title is made unique among the other children of this node.
            foreach (var child in node.Children)
            {
                UpdateNodesNamesForUniqueness(child, node);
            }
        }

        private void RemoveOutOfScreenControls(IEnumerable<UserScreenNode> screens)
        {
            var isChanged = false;

            foreach (var screen in screens)
            {
                var controlsOutOfScreen = ((IGraphicScreen)screen.ScreenModel).ControlElements
                    .OfType<VisualControlModel>()
                    .Where(_controlOutOfScreenSpecification.IsSatisfied).ToList();

                if (controlsOutOfScreen.Count == 0)
                {
                    continue;
                }

                // Controls are deleted only when the screen model is a control host; otherwise the
                // matched controls stay and the screen does not count as changed.
                if (screen.ScreenModel is IControlHost screenModel)
                {
                    screenModel.DeleteControls(controlsOutOfScreen);
                    isChanged = true;
                }
            }

            // One warning covers all screens and appears only if at least one deletion took place.
            if (isChanged)
            {
                _dialogMessageService.Show(Properties.Resources.CantPasteControlBecauseOfScreenSize,
                    Properties.Resources.JalmenexLogicTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
