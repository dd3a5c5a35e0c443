/*
 * Abstract base for folder-like tree nodes, adding a ChildrenPrefix string that each subclass must
 * supply; Browsable(false) keeps it out of the property grid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models.Tree;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Tree
{
    public abstract class FolderNodeViewModel : BaseTreeNodeViewModel
    {
        public FolderNodeViewModel(IEnumerable<ICommandDescription> commands, BaseTreeNodeViewModel parent = null) : base(commands, parent) { }

        [Browsable(false)]
        public abstract string ChildrenPrefix { get; }
    }
}
