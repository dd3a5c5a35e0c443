/*
 * A group node in the screen tree. Renaming it validates the new title and then broadcasts the
 * group's new name, followed by one message for each child screen. It refuses every move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models
{
    public class BaseGroupNode : BaseTreeNode
    {
        readonly IMessenger _messenger;
        public override string Title
        {
            get => _title;
            set
            {
                // Exits early when the title is unchanged or renaming is disallowed, so no
                // messages are sent in either case.
                if (_title == value || !CanRenameNode)
                {
                    return;
                }

                _title = ValidateNameChange(value);
                _messenger.Send(new GroupNameChangeMessage(Id, Title, FullName));
                // Each child screen gets a message with its current title and full name, sent
                // after the group's own message, so listeners see the renamed group first.
                foreach (var screen in _children.OfType<IScreenTreeNodeModel>())
                {
                    _messenger.Send(new ScreenNameChangeMessage(screen.Id, screen.ScreenModel.Title, screen.FullName));
                }
            }
        }

        public BaseGroupNode(string title, string description, IMessenger messenger)
            : base(title, Properties.Resources.ScreenGroup, messenger)
        {
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
        }

        /// <summary>
        /// Gets the screens.
        /// </summary>
        /// <value>All screens from children that are IScreenTreeNodeModel</value>
        [System.ComponentModel.Browsable(false)]
        public IEnumerable<IScreenTreeNodeModel> Screens => Children.OfType<IScreenTreeNodeModel>();

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>Image obtained in resources</value>
        public override System.Drawing.Image Image => Properties.Resources.Group_16;


        /// <summary>
        /// Always false, so CanMoveNode and MoveNode in the tree model never move a group.
        /// </summary>
        public override bool CanMoveTo(ITreeNode newParent, int position)
        {
            return false;
        }
    }
}
