/*
 * Adds a child under a parent given by Guid, removes a child, or moves a node to a position under
 * a target parent. Only adding takes the command repository, the root, the style repository and
 * the group style service.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Tree.Commands;

namespace Jalmenex.LibraryGraphDisplay.Tree
{
    public interface IHostTreeManager
    {
        void AddChildToNode(ITreeNode nodeToAdd, Guid parentNode, ITreeCommandsRepository repo, IVisualizationRoot visualizationRoot,
            DomainLayer.Styles.IStyleRepository styleRepository, ApplicationLayer.Interfaces.IGroupStyleApplicationService groupStyleApplicationService);

        void RemoveChildFromNode(ITreeNode childNode, Guid parentNode);

        void MoveNode(ITreeNode nodeToMove, Guid targetParent, int position);
    }
}
