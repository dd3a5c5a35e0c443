/*
 * Folder node of the screen tree that groups other nodes under a title. Renaming a group sends a
 * ScreenNameChange message for each direct screen child, carrying that child's Id and FullName.
 */
using GalaSoft.MvvmLight.Messaging;
using Jalmenex.GraphicInterfaces;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Models.Tree
{
    public class GroupModel : BaseTreeNodeModel
    {
        public GroupModel()
        {
        }

        public override string Text 
        {
            get => base.Text;
            set
            {
                base.Text = value;
                // Only direct children that implement IScreenTreeNodeModel are notified. Nested
                // groups are not walked.
                foreach (IScreenTreeNodeModel childNode in _children.OfType<IScreenTreeNodeModel>())
                {
                    Messenger.Default.Send<ScreenNameChange>(new ScreenNameChange(childNode.Id, childNode.FullName));
                }
            }
        }

        public static GroupModel CreateModelWithParent(BaseTreeNodeModel parent, string title)
        {
            var model = new GroupModel
            {
                Text = title
            };
            parent.AddChildSetParent(model);
            return model;
        }

        public override object Clone()
        {
            var gmodel = new GroupModel();
            // Each child is cloned recursively and attached to the new group.
            foreach (var child in this._children)
            {
               gmodel.AddChildSetParent((BaseTreeNodeModel)child.Clone());
            }
            return gmodel;
        }
    }
}
