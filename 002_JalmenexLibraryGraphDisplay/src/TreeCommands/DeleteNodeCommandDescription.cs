/*
 * Describes the delete command with its title, description and icon, and enables it when at least
 * one node is selected and none of them is the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;

namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    public class DeleteNodeCommandDescription : BaseCommandDescription
    {

        public DeleteNodeCommandDescription(DeleteNodeCommand command, Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection) :
            base(command, getCurrentSelection, Resources.DeleteNodeCommandTitle, Resources.DeleteNodeCommandDescription, Resources.Delete1)
        {
            
        }


        public override Func<bool> CanExecuteFunc
        {
            get { return CanExecute; }
        }

        private bool CanExecute()
        {
            // The selection callback is read twice, once to count the nodes and once to look for
            // the root.
            return _getCurrentSelection().Count() > 0 && !_getCurrentSelection().Any(s => s is RootTreeNodeViewModel);
        }

    }
}
