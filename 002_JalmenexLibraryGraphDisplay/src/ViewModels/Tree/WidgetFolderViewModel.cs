/*
 * Folder node that takes its image, title and children prefix from localized resources; a clone is
 * a fresh folder under the new parent.
 */
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Tree
{
    public class WidgetFolderViewModel : FolderNodeViewModel
    {
        public WidgetFolderViewModel(BaseTreeNodeViewModel parent = null) :base(null, parent)
        {
            Image = Resources.icons8_Medium_Icons_16;
            Text = Resources.WidgetFolderTitle;
        }

        public override string ChildrenPrefix => Resources.WidgetFolderPrefix + " ";

        public override BaseTreeNodeViewModel GetInstanceForClone(BaseTreeNodeViewModel parent)
        {
            return new WidgetFolderViewModel(parent);
        }
    }
}
