/*
 * Describes the open-in-editor command and enables it when the selection holds exactly one screen
 * view model, whatever other nodes are selected with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;

namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    public class OpenInEditorScreenCommandDescription : BaseCommandDescription
    {
        public OpenInEditorScreenCommandDescription(OpenInEditorScreenCommand command, Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection) :
            base(command, getCurrentSelection, Resources.EditScreen, Resources.OpenScreenInScreenEditor, null)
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
            // With one screen and one group selected the count is 1, so the command is enabled and
            // opens that screen.
            return _getCurrentSelection().OfType<ScreenViewModel>().Count() == 1;
        }
    }
}
