/*
 * Describes the add-screen command with its resource text, description and icon, and enables it
 * only when exactly one node is selected and that node is a group.
 */
namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalmenex.General.Interfaces;
    using Jalmenex.LibraryGraphDisplay.Models.Tree;
    using Jalmenex.LibraryGraphDisplay.Properties;
    using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;

    public class AddScreenCommandDescription : BaseCommandDescription
    {
        public AddScreenCommandDescription(AddScreenCommand command, Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection)
            : base(command, getCurrentSelection, Resources.AddScreen2, Resources.AddScreen2, Resources.addScreen)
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
            // The selection callback runs twice here, once for the count and once for the node.
            return _getCurrentSelection().Count() == 1 && _getCurrentSelection().Single() is GroupViewModel;

        }

    }
}
