/*
 * Leaf tree node with a medium-icons image and no default command; a clone is a new widget under
 * the given parent and copies nothing else from this node.
 */
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Tree
{
    public class WidgetViewModel : BaseTreeNodeViewModel
    {

        public WidgetViewModel(BaseTreeNodeViewModel parent = null) : base(null, parent)
        {
            Image = Resources.icons8_Medium_Icons_16;
        }

        public override ITreeNodeCommand GetDefaultCommand()
        {
            return null;
        }

        public override BaseTreeNodeViewModel GetInstanceForClone(BaseTreeNodeViewModel parent)
        {
            return new WidgetViewModel(parent);
        }
    }
}
