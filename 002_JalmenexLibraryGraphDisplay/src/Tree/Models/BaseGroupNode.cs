/*
 * Group node in the screen tree: renaming it notifies listeners about the group and each screen
 * directly under it, it refuses every move, and it exposes its screen children to code but hides
 * them from property grids.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using System.Collections;
using System.ComponentModel;
using System.Drawing;


namespace Jalmenex.LibraryGraphDisplay.Tree.Models
{
    public class BaseGroupNode : BaseTreeNode
    {
        private readonly IMessenger _messenger;

        public BaseGroupNode(string title, string description, IMessenger messenger) : base(title, Resources.ScreenGroup, messenger)
        {
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
        }

        public override string Title
        {
            get => _title;
            set
            {
                // An unchanged title or a node that disallows renaming exits before validation, so
                // no messages are sent in either case.
                if (_title == value || !CanRenameNode) return;
                _title = ValidateNameChange(value);
                _messenger.Send(new GroupNameChangeMessage(Id, Title, FullName));

                foreach (var screen in _children.OfType<IScreenTreeNodeModel>())
                    _messenger.Send(new ScreenNameChangeMessage(
                        screen.Id,
                        screen.ScreenModel.Title,
                        screen.FullName));
            }
        }

        [Browsable(false)]
        public IEnumerable<IScreenTreeNodeModel> Screens => Children.OfType<IScreenTreeNodeModel>();

        public override Image Image => Resources.Group_16;

        /// <summary>
        /// Group nodes refuse every move, whatever the target or position, so
        /// VisualizationTreeModel.CanMoveNode always returns false for a group.
        /// </summary>
        public override bool CanMoveTo(ITreeNode newParent, int position)
        {
            return false;
        }
    }
}
