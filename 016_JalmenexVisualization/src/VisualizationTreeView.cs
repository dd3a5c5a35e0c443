/*
 * A tree view that carries out drag and drop of its nodes. Subscribers to ItemDragDroping can
 * cancel a drop, and a presenter passed to the constructor takes over the move entirely. Otherwise
 * the view moves or clones the dragged node into the target collection and then moves the node's
 * ITreeNodeDescription tag to the same parent and index. It also raises a selection-changed
 * notification when a Control or Shift click shrinks the selection.
 */
using System;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Jalmenex.General;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization
{
    internal sealed class VisualizationTreeView : NTreeViewEx
    {
        public NVScrollBar VScrollBar {
            get { return VScroll; }
        }
        public event Action<object, ActionEventArgs<NLightUIItemDragDropEventArgs>>? ItemDragDroping;
        private readonly IVisualizationTreePresenter? _presenter;

        public VisualizationTreeView()
        {
        }

        /// <summary>
        /// The presenter of the device line moves the dropped nodes (and their models).
        /// </summary>
        public VisualizationTreeView(IVisualizationTreePresenter presenter)
        {
            _presenter = presenter;
        }

        /// <summary>
        /// Drops continue only when both the hovered item and the dragged item are tree nodes;
        /// anything else is ignored.
        /// </summary>
        protected override void ApplyDragDrop(NLightUIItemDragDropEventArgs e)
        {
            if (!(e.DragOverItem is NTreeNode node && e.Item is NTreeNode source))
            {
                return;
            }

            var handler = ItemDragDroping;
            if (handler != null) {
                var eventArgs = new ActionEventArgs<NLightUIItemDragDropEventArgs>(e);
                handler(this, eventArgs);
                if (eventArgs.Canceled) {
                    return;
                }
            }

            // With a presenter, the local node and model updates below are skipped.
            if (_presenter != null) {
                _presenter.OnDragDrop(e);
                return;
            }

            Suspend();
            // The Link flag selects cloning, and the Copy flag selects inserting as a sibling of
            // the target instead of appending as its last child.
            var isCopy = (e.Effect & DragDropEffects.Link) != 0;
            var isBefore = (e.Effect & DragDropEffects.Copy) != 0;
            var state = source.CheckState;
            var temp = source;
            if (isCopy)
            {
                temp = (NTreeNode)source.Clone();
                if (source.Host != this) // Reset checkstate if drag across windows
                {
                    temp.CheckState = state = ItemCheckState.Unchecked;
                }
            }
            else
            {
                ((NTreeNodeCollection)source.OwnerCollection).Remove(source.Host == this ? temp : source);
            }
            
            var target = GetDataSource<ITreeNodeDescription>(node);
            var list = isBefore ? (NTreeNodeCollection)node.OwnerCollection : node.Nodes;
            // For a sibling drop the model parent is the target's parent, so dropping beside a
            // parentless node throws.
            var parent = isBefore ? target.Parent : target;
            if (parent == null) {
                throw new InvalidOperationException();
            }

            var index = isBefore ? GetDropTargetIndex(node, e.MousePosition) : list.Count;
            
            list.Insert(index, temp);
            temp.CheckState = state;
            if (!isBefore)
            {
                node.Expand();
            }
            
            // The model is moved after the view is updated, using the same parent and index as the
            // inserted node.
            Resume(true);
            GetDataSource<ITreeNodeDescription>(temp).MoveTo(parent, index);
        }

        internal int GetDropTargetIndex(NLightUIItem target, NPoint pt)
        {
            var index = target.OwnerCollection.IndexOf(target);
            var rect = GetItemRect(target);
            // For a target at index 2, a pointer in its upper half gives 2 and one in the lower
            // half gives 3, capped at the collection count.
            return (pt.Y <= rect.Y + rect.Height / 2) ? Math.Max(0, index) : Math.Min(index + 1, target.OwnerCollection.Count);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The count is read before the base handler changes the selection, so a shrink can be
            // detected.
            var selectedLength = SelectedNodes.Length;
            base.OnMouseDown(e);
            if (ModifierKeys is Keys.Control or Keys.Shift) {
                if(SelectedNodes.Length < selectedLength) {
                    RaiseItemNotify(new NLightUIItemNotifyData(null, NLightUIItemNotifyType.SelectionChanged));
                }
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for a null item and InvalidOperationException when its Tag
        /// is not a T.
        /// </summary>
        T GetDataSource<T>(NLightUIItem item) {
            if (item == null) {
                throw new ArgumentNullException(nameof(item));
            }

            if (item.Tag is T t) {
                return t;
            }

            throw new InvalidOperationException();
        }
    }
}
