/*
 * Pastes groups or screens from the clipboard into the tree, reading the bytes the copy command
 * stored under its two custom formats. Groups go only under the root and screens only under a
 * group. Each pasted node gets a name unique among the target's children and is attached to the
 * target's model. It then reaches the addToTree callback, which builds its view model. Any other
 * folder target, or a missing format, pastes nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models.Tree;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;
using System.Linq; using System.Windows.Forms;

namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    class PasteNodeCommand : BaseNodeCommand
    {
        private readonly PersistencyModelSerializer _serializer;
        private readonly Action<BaseTreeNodeModel, BaseTreeNodeViewModel> _addToTree;

        public PasteNodeCommand(PersistencyModelSerializer serializer, Action<BaseTreeNodeModel, BaseTreeNodeViewModel> addToTree)
        {
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
            _addToTree = addToTree ?? throw new ArgumentNullException(nameof(addToTree));
        }

        public override void Execute(ITreeNodeDescription target)
        {
            // Targets that are not folders, and the system screens folder, throw here, while other
            // folders pass this check but match neither branch below.
            if (!(target is FolderNodeViewModel) || target is SystemScreensFolderViewModel)
            {
                throw new ArgumentException(Resources.WrongTreeNodeType);
            }

            var rootTreeNodeViewModel = target as RootTreeNodeViewModel;
            if (rootTreeNodeViewModel != null && Clipboard.ContainsData("Jalmenex.LibraryGraphDisplay.Groups"))
            {
                var groups = _serializer.DeserializeGroups(FromClipboard((byte[])Clipboard.GetData("Jalmenex.LibraryGraphDisplay.Groups"))) ;
                foreach (var group in groups)
                {
                    // The name is made unique before the node joins the model, and it is checked
                    // against the target's view model children.
                    group.Text = CreateUniqueNameForNode(rootTreeNodeViewModel.Children, group.Text);
                    rootTreeNodeViewModel.TreeNodeModel.AddChildSetParent(group);
                    _addToTree(group, rootTreeNodeViewModel);
                }
            }
            else if (target is GroupViewModel groupViewModel && Clipboard.ContainsData("Jalmenex.LibraryGraphDisplay.Screens"))
            {
                var screens = _serializer.DeserializeScreens(FromClipboard((byte[])Clipboard.GetData("Jalmenex.LibraryGraphDisplay.Screens")));
                foreach (var screen in screens)
                {
                    screen.Text = CreateUniqueNameForNode(groupViewModel.Children, screen.Text);
                    groupViewModel.TreeNodeModel.AddChildSetParent(screen);
                    _addToTree(screen, groupViewModel);
                }
            }
        }

        private string CreateUniqueNameForNode(ICollection<ITreeNodeDescription> presentNodes, string currentName)
        {
            // Each clash appends the copy marker again: with Main and Main(c) present, where c is
            // Resources.CopyOfEntity, Main becomes Main(c)(c).
            if (presentNodes.Any(n => n.Text == currentName))
            {
                return CreateUniqueNameForNode(presentNodes, currentName + "(" + Resources.CopyOfEntity + ")");
            }
            return currentName;
        }

        private Stream FromClipboard(byte[] data)
        {
            // The stream wraps the clipboard bytes and starts at position zero.
            return new MemoryStream(data);
        }
    }
}
