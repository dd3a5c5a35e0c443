/*
 * Describes the add-widget command with its resource text and icon and reports it as never
 * executable, so a caller that checks CanExecuteFunc first never reaches the throwing command.
 */
namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    using System;
    using System.Collections.Generic;

    using Jalmenex.General.Interfaces;
    using Jalmenex.LibraryGraphDisplay.Models.Tree;
    using Jalmenex.LibraryGraphDisplay.Properties;
    using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;

    public class AddWidgetCommandDescription : BaseCommandDescription
    {
        public AddWidgetCommandDescription(AddWidgetCommand command, Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection)
            : base(command, getCurrentSelection, Resources.AddWidget, Resources.AddWidget, Resources.add)
        {

        }

        public override Func<bool> CanExecuteFunc
        {
            get { return () => false; }
        }



    }
}
