/*
 * Serves as a tree command for adding widgets whose Execute always throws NotSupportedException,
 * so both Execute overloads fail.
 */
namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    using System;

    using Jalmenex.General.Interfaces;
    using Jalmenex.LibraryGraphDisplay.Models.Tree;
    using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;

    public class AddWidgetCommand : BaseNodeCommand
    {
        
        public AddWidgetCommand()
            
        {

        }


        public override void Execute(ITreeNodeDescription target)
        {
            throw new NotSupportedException();
        }

     
    }
}
