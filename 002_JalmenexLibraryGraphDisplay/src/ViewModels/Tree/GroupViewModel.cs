/*
 * Folder node that wraps a tree model, shows a flow-chart icon and uses the localized Screen
 * resource plus a space as ChildrenPrefix.
 */
using System.Collections.Generic;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models.Tree;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Tree
{
    public class GroupViewModel : FolderNodeViewModel
    {
        public GroupViewModel(BaseTreeNodeModel model, IEnumerable<ICommandDescription> commands, BaseTreeNodeViewModel parent = null)
            : base(commands, parent)
        {
            _treeModel = model;
            Image = Properties.Resources.icons8_Flow_Chart_16;
        }

        public override string ChildrenPrefix => Properties.Resources.Screen + " ";

        /// <summary>
        /// No default command is offered for this node.
        /// </summary>
        public override ITreeNodeCommand GetDefaultCommand()
        {
            return null;
        }
        /// <summary>
        /// The clone gets a deep copy of the model and the same commands, under the given parent.
        /// </summary>
        public override BaseTreeNodeViewModel GetInstanceForClone(BaseTreeNodeViewModel parent)
        {
            return new GroupViewModel(_treeModel.DeepClone(),_commands, parent);
        }
    }
}
