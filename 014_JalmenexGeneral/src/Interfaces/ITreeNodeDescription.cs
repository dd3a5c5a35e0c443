/*
 * Describes one tree node: id, text, image, description, parent, bindable children, menu and
 * default commands, and moves to another parent and position.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Jalmenex.General.Interfaces
{
    public interface ITreeNodeDescription : INotifyPropertyChanged
    {
        /// <summary>
        /// The node's id (the graphic module's tree addresses nodes by it).
        /// </summary>
        System.Guid UniqueId { get; }

        string Text { get; }

        Image Image { get; }

        string Description { get; }

        ITreeNodeDescription Parent { get; }

        BindingList<ITreeNodeDescription> Children { get; }

        IEnumerable<ICommandDescription> GetContextMenuCommands();

        ITreeNodeCommand GetDefaultCommand();

        /// <summary>
        /// Takes the same parent and position as MoveTo, so callers can test a move first.
        /// </summary>
        bool CanMoveTo(ITreeNodeDescription parent, int position);

        void MoveTo(ITreeNodeDescription parent, int position);
    }
}
