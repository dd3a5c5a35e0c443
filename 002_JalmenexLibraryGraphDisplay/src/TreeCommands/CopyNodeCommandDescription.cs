/*
 * Describes the copy command and enables it whenever the selection contains no root node,
 * including when the selection is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    using System.Windows.Forms;

    using ViewModels.Tree;
    class CopyNodeCommandDescription : BaseCommandDescription
    {
        public CopyNodeCommandDescription(CopyMultipleCommand command, Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection) : 
            base(command, getCurrentSelection, Resources.Copy, Resources.Copy, null)
        {
        }

        public override Func<bool> CanExecuteFunc
        {
            get
            {
                return CanExecute;
            }
        }

        private bool CanExecute()
        {
            // A mix of groups and screens also passes this test, though the command then copies
            // nothing.
            return !_getCurrentSelection().Any(s=> s is RootTreeNodeViewModel);
        }
    }
}
