/*
 * A tree view in which Ctrl+drag reorders a node among its siblings. Drags carrying
 * ExternalDragDropDataType are passed to OnExternalDragDrop with the node under the cursor. Item
 * drag events without Ctrl are marked handled. DragOver allows Move only onto a different node
 * with the same parent. ApplyDragDrop reads the index before and after the base drop and reports
 * both with the bound item through OnChangeBoundItemIndex.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces;

/// <summary>
/// Use ctrl + drag and drop to alter the hierarchy.
/// </summary>
public class TreeViewOrderable<T> : NTreeViewEx where T : class
{
    /// <summary>
    /// Data format name checked in DragOver for an internally dragged NTreeNode.
    /// </summary>
    private static string InternalDragDropDataKey = typeof(NTreeNode).FullName;

    public TreeViewOrderable()
    {
        ItemBeginDrag += OnDragAction_ShowEffect;
        ItemDrag += OnDragAction_ShowEffect;
        ItemDragAction += OnDragAction_ShowEffect;
    }

    public string ExternalDragDropDataType { get; set; } = typeof(Guid).FullName;

    public DragDropEffects ExternalDragDropEffect { get; set; } = DragDropEffects.Move;

    public event Action<T, int, int> OnChangeBoundItemIndex;

    public event Action<object, NTreeNode> OnExternalDragDrop;

    private void OnDragAction_ShowEffect(object sender, NLightUIItemDragDropEventArgs e)
    {
        // Without Ctrl held, the drag event is marked handled and processing stops there.
        if(e is null || ((ModifierKeys & Keys.Control) != Keys.Control))
        {
            e.Handled = true;

            return;
        }
    }

    protected override void OnDragOver(DragEventArgs drgevent)
    {
        //External drag drop event has higher priority.
        if(drgevent.Data.GetData(ExternalDragDropDataType) is not null)
        {
            // External data wins whether or not Ctrl is held.
            drgevent.Effect = ExternalDragDropEffect;
            return;
        }

        if(((ModifierKeys & Keys.Control) == Keys.Control) && drgevent.Data.GetData(InternalDragDropDataKey) is NTreeNode sourceNode)
        {
            var nodeOver = GetFromDragEventArgs(drgevent);

            // Move is allowed only onto a different visible node with the same parent, so dropping
            // a child onto a node under another parent gives None.
            if((nodeOver is not null)
               && (!ReferenceEquals(sourceNode,nodeOver))
               && (ReferenceEquals(sourceNode.Parent,nodeOver.Parent)))
                drgevent.Effect = DragDropEffects.Move;
            else
                drgevent.Effect = DragDropEffects.None; //Will remove the plus sign that is used when Control key is held down.
        }
        else
            //Stop using plus sign.
            drgevent.Effect = DragDropEffects.None;

        // The base runs after the effect has been chosen.
        base.OnDragOver(drgevent);
    }

    protected override void OnDragDrop(DragEventArgs drgevent)
    {
        //External drag drop event has higher priority.
        object data = drgevent.Data.GetData(ExternalDragDropDataType);
        //Don't know why drgevent.X and drgevent.Y can't give me a correct point.
        var screenAndClientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
        // The node is found by Y alone, so any X along the row hits it.
        NTreeNode node = VisibleNodeFromY(screenAndClientPoint.Y);
        // External data is handled only when the effect is ExternalDragDropEffect and a node lies
        // under the drop point; otherwise the base drop runs.
        if ((data is not null) && (drgevent.Effect == ExternalDragDropEffect) && (node is not null))
        {
            OnExternalDragDrop?.Invoke(data, node);
            drgevent.Effect = ExternalDragDropEffect;
        }
        else
            base.OnDragDrop(drgevent);
    }

    private NTreeNode GetFromDragEventArgs(DragEventArgs drgevent)
    {
        //Don't know why drgevent.X and drgevent.Y can't give me a correct point.
        var screenAndClientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
        // Gives null when no visible node lies at that height.
        return VisibleNodeFromY(screenAndClientPoint.Y);
    }

    protected override void ApplyDragDrop(NLightUIItemDragDropEventArgs e)
    {
        // Only a dragged node dropped onto a sibling whose parent is an NTreeNode is reordered.
        // Top-level nodes fail the parent test and fall through to None.
        if(e.DragOverItem is NTreeNode nodeOver)
        {
            if(e.Item is NTreeNode dragOverNode)
            {
                if(nodeOver.Parent is NTreeNode parent)
                {
                    var nodes = parent.Nodes;
                    if((nodes is not null) && (ReferenceEquals(nodeOver.Parent,dragOverNode.Parent)))
                    {
                        // The index must be read before the base drop moves the node.
                        int oldIndex = nodes.IndexOf(dragOverNode);

                        e.Effect = ItemDragDropEffect.CopyEx;
                        base.ApplyDragDrop(e);
                        // Old 0 and new 2 mean the node now sits third among its siblings.
                        int newIndex = nodes.IndexOf(dragOverNode);

                        var handler = OnChangeBoundItemIndex;
                        // Without a handler, the move has still been applied.
                        if(handler is null)
                            return;
                        
                        // A node with no bound T throws here, after the move has already happened.
                        var dataBoundItem = dragOverNode.GetDataBoundItem<T>() ?? throw new NullReferenceException();

                        handler.Invoke(dataBoundItem, oldIndex, newIndex);
                        return;
                    }
                }
            }
        }

        // Every case not handled above ends with no effect.
        e.Effect = ItemDragDropEffect.None;
    }
}
