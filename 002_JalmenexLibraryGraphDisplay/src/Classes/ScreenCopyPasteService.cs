/*
 * Copy and paste of tree nodes through the clipboard. Copy and paste delegate to two commands
 * built around the same serializer. CanPaste asks the supplied delegate for the current selection
 * and checks it against the clipboard formats: groups paste into a single selected group, and
 * screens paste into the single selected root. SelectGroupForPaste picks the paste target from a
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.TreeCommands;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    internal class ScreenCopyPasteService : IScreenCopyPasteService
    {
        public ScreenCopyPasteService(Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection, PersistencyModelSerializer serializer, Action<Models.Tree.BaseTreeNodeModel, BaseTreeNodeViewModel> addToTree)
        {
            // Only the selection delegate is null-checked; serializer and addToTree go straight to
            // the commands.
            _getCurrentSelection = getCurrentSelection ?? throw new ArgumentNullException(nameof(getCurrentSelection));
            _copyCommand = new CopyMultipleCommand(serializer);
            _pasteCommand =new PasteNodeCommand(serializer, addToTree);
        }

        public const string CopyGroupsData = "Jalmenex.LibraryGraphDisplay.Groups";
        public const string CopyScreensData = "Jalmenex.LibraryGraphDisplay.Screens";

        private readonly CopyMultipleCommand _copyCommand;
        private readonly PasteNodeCommand _pasteCommand;
        private readonly Func<IEnumerable<ITreeNodeDescription>> _getCurrentSelection;

        public bool CanPaste()
        {
            var selection = _getCurrentSelection().ToList();
            // Example: one selected group and clipboard data in the Groups format gives true. Two
            // selected nodes, or a selected root with only Groups data, gives false.
            return ((selection.Count == 1 && selection[0] is GroupViewModel && Clipboard.ContainsData(CopyGroupsData)) || (selection.Count == 1 && selection[0] is RootTreeNodeViewModel && Clipboard.ContainsData(CopyScreensData)));
        }

        public void Copy(IEnumerable<ITreeNodeDescription> selectedScreens)
        {
            _copyCommand.Execute(() => selectedScreens);
        }

        public void PasteToGroup(ITreeNodeDescription groupNode, IVisualizationTree visualizationTree)
        {
            _pasteCommand.Execute(groupNode);
        }

        public ITreeNodeDescription SelectGroupForPaste(IEnumerable<ITreeNodeDescription> selected)
        {
            // A single selected group or root is itself the target.
            if (selected.Count() == 1 && selected.Single() is GroupViewModel group)
                return group;

            if (selected.Count() == 1 && selected.Single() is RootTreeNodeViewModel root)
                return root;

            // Otherwise the target is the group that contains every selected screen.
            var screens = selected.OfType<ScreenViewModel>();
            var firstGroup = screens.FirstOrDefault()?.Parent as GroupViewModel;

            // Returns null if the screens have different parents or the first screen's parent is
            // not a group. A selection with no screens also gives null, because firstGroup is null
            // and All is true on an empty sequence.
            return screens.All(s => s.Parent.Equals(firstGroup)) ? firstGroup : null;
        }
    }
}
