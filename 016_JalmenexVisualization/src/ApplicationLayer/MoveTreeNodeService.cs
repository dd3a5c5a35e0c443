/*
 * Moves an item to a new parent and position, once in the model tree and once in the UI tree. Both
 * methods lower the insertion index by one when the item moves to a later place under its own
 * parent.
 */
using Nevron.UI.WinForm.Controls;
using Jalmenex.Visualization.Domain;
using System;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.ApplicationLayer
{
    internal sealed class MoveTreeNodeService
    {
        internal void MoveModelTo(
            ITreeNodeDescription model,
            ITreeNodeDescription fromParent,
            ITreeNodeDescription toParent,
            int insertingPosition)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            if (fromParent == null)
                throw new ArgumentNullException(nameof(fromParent));
            if (toParent == null)
                throw new ArgumentNullException(nameof(toParent));


            var fromCollection = fromParent.Children;
            var indexForDeleting = fromCollection.IndexOf(model);
            // The model must be a child of fromParent; otherwise InvalidOperationException is
            // thrown before anything changes.
            if (indexForDeleting < 0)
                throw new InvalidOperationException();

            //Удаляем из исходного контейнера
            fromCollection.RaiseListChangedEvents = false;
            // Example: same parent, model at index 1, target 4. After removal the later items
            // shift left, so the model is inserted at 3, where the drop aimed.
            if (fromCollection.Remove(model) && toParent == fromParent && indexForDeleting < insertingPosition)
            {
                insertingPosition--;
            }
            fromCollection.RaiseListChangedEvents = true;
            //Добавляем в требуемый контейнер
            var toCollection = toParent.Children;
            toCollection.RaiseListChangedEvents = false;
            toCollection.Insert(insertingPosition, model);
            toCollection.RaiseListChangedEvents = true;
        }

        internal void MoveNodeTo(
            NTreeNode node,
            NTreeNode toParent,
            int insertingPosition)
        {
            // The index is read before removal, as in MoveModelTo. A move to another parent keeps
            // the position unchanged.
            if (node.Parent == toParent && toParent.Nodes.IndexOf(node) < insertingPosition)
            {
                insertingPosition--;
            }
            node.OwnerCollection.Remove(node);
            toParent.Nodes.Insert(insertingPosition, node);
        }
    }
}
