/*
 * Fixed folder node for system screens. Its text and description are overwritten with localized
 * resources and cannot be edited, because both setters do nothing. It starts with an empty command
 * list and an empty children prefix.
 */
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.LibraryGraphDisplay.Models.Tree;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Tree
{
    public class SystemScreensFolderViewModel : FolderNodeViewModel
    {
        public SystemScreensFolderViewModel(BaseTreeNodeModel model,
            RootTreeNodeViewModel root,
            BaseTreeNodeViewModel parent = null)
            : base(null, parent)
        {
            _treeModel = model;
            Image = Resources.icons8_Change_Theme_16;
            // The localized title and description are written into the model itself, replacing its
            // own values at construction.
            _treeModel.Text = Resources.SystemScreensTitle;
            _treeModel.Description = Resources.SystemScreensDescription;
            _commands = new System.Collections.Generic.List<General.Interfaces.ICommandDescription>();
        }
        [LocalizableDisplayName("PgText")]
        public override string Text
        {
            get => _treeModel.Text;
            set { }
        }

        [LocalizableDisplayName("PgDescription")]
        public override string Description
        {
            get => _treeModel.Description;
            set { }
        }

        public override string ChildrenPrefix => string.Empty;
    }
}
