/*
 * Describes the paste command and enables it only for a single selected node that can take what
 * the clipboard holds: the root when groups are on the clipboard, or a group when screens are.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    class PasteNodeCommandDescription : BaseCommandDescription
    {
        public PasteNodeCommandDescription(PasteNodeCommand command, Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection) :
            base(command, getCurrentSelection, Resources.Paste, Resources.Paste, null)
        {
        }

        public override Func<bool> CanExecuteFunc
        {
            get
            {
                return CanExecute;
            }
        }

        public bool CanExecute()
        {
            var selection = _getCurrentSelection();
            // An empty or multiple selection returns false before the clipboard is queried.
            if (selection.Count() != 1)
            {
                return false;
            }

            var selectedTarget = selection.Single();
            // These tests mirror the two branches of PasteNodeCommand.Execute, which checks the
            // clipboard again when it runs.
            bool isGoodForGroups = selectedTarget is RootTreeNodeViewModel && Clipboard.ContainsData("Jalmenex.LibraryGraphDisplay.Groups");
            bool isGoodForScreens = selectedTarget is GroupViewModel && Clipboard.ContainsData("Jalmenex.LibraryGraphDisplay.Screens");
            return isGoodForGroups || isGoodForScreens;
        }
    }
}
