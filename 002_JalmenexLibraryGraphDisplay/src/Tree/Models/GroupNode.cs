/*
 * Represents a named group of screens in the project tree. Renaming a group announces the new
 * group name through the messenger, then re-announces every child screen's name and full name so
 * listeners keyed by screen id can refresh. Groups may only be placed directly under the root
 * node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models
{
    public class GroupNode : BaseTreeNode
    {
        private readonly IMessenger _messenger;

        public GroupNode(string title, IMessenger messenger)
            : base(title, Resources.ScreenGroup)
        {
            // The messenger is required because every rename depends on it.
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
        }

        public override string Title
        {
            get => _title;
            set
            {
                // Setting the same title again returns early and sends no messages.
                if (_title == value)
                {
                    return;
                }

                // The stored title is whatever `ValidateNameChange` returns, and it is stored
                // before any message is built.
                _title = ValidateNameChange(value);

                // This is sent after assignment, so `Title` and `FullName` already carry the new
                // name.
                _messenger.Send(new GroupNameChangeMessage(Id, Title, FullName));

                // One message goes out per direct child that is a screen node. A group with three
                // screens sends four messages in all.
                foreach (var screenNode in _children.OfType<IScreenTreeNodeModel>())
                {
                    _messenger.Send(new ScreenNameChangeMessage(screenNode.Id, screenNode.ScreenModel.Title,
                        screenNode.FullName));
                }
            }
        }

        [Browsable(false)]
        public IEnumerable<IScreenTreeNodeModel> Screens => Children.OfType<IScreenTreeNodeModel>();
        public override Image Image => Resources.Group_16;

        /// <summary>
        /// The position is ignored, and only the parent type decides.
        /// </summary>
        public override bool CanMoveTo(ITreeNode newParent, int position)
        {
            return newParent is RootNode;
        }
    }
}
