/*
 * Describes a tree command with a title, description, Guid id and image, and checks and executes
 * it for either one node or a sequence of nodes.
 */
using Jalmenex.GraphicInterfaces;
using System.Drawing;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
    public interface ITreeNodeCommand
    {
        string Title { get; }

        string Description { get; }

        Guid Id { get; }

        Image Image { get; }

        bool CanExecute(ITreeNode node);

        bool CanExecute(IEnumerable<ITreeNode> nodes);

        void Execute(ITreeNode node);

        void Execute(IEnumerable<ITreeNode> nodes);
    }
}
