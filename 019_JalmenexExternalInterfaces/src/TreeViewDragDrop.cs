/*
 * A tree view that blocks item dragging and swallows Ctrl+arrow and Shift+Left/Right keys. A plain
 * left click on an already selected node in a multi-selection leaves only that node selected.
 * Entering with the mouse focuses the enclosing docking panel, and ExpandOnItemInserted expands
 * everything on each insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces;
public class TreeViewDragDrop : NTreeViewEx
{
    public bool ExpandOnItemInserted { get; set; }

    protected override void ProcessItemDrag(NLightUIItemDragDropEventArgs e)
    {
        base.ProcessItemDrag(e);
        // The base runs first; forcing None afterwards means no drag ever results in a drop.
        e.Effect = ItemDragDropEffect.None;
    }       

    protected override bool ProcessCmdKey(ref Message msg,Keys keyData)
    {
        //Overriding Ctrl + left, right, up, down
        //Since these shortcut keys could cause expanding or collapsing
        switch (keyData)
        {
            case Keys.Control | Keys.Up:
            case Keys.Control | Keys.Down:
            case Keys.Control | Keys.Left:
            case Keys.Control | Keys.Right:
                // Returning true marks the key as handled, so the base never processes it.
                return true;
        }

        //Override Shift + left, right
        if ((keyData == (Keys.Shift | Keys.Left)) || (keyData == (Keys.Shift | Keys.Right)))
            return true;                

        return base.ProcessCmdKey(ref msg,keyData);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        // This applies only to a plain left click with more than one node selected and IsDragDrop
        // false.
        if ((e.Button == MouseButtons.Left) && (ModifierKeys == Keys.None) && (SelectedNodes.Length > 1) && (!this.IsDragDrop()))
        {
            NTreeNode node = VisibleNodeFromY(e.Y);
            if (node is not null)
            {
                // Clicking an unselected node is left to the base behaviour.
                if (node.Selected)
                {
                    // A snapshot is taken first, so the loop does not walk a collection that
                    // deselection changes.
                    foreach (NTreeNode selectedNode in SelectedNodes.Cast<NTreeNode>().ToList())
                        selectedNode.Selected = false;

                    node.Selected = true;
                }
            }
        }

        base.OnMouseUp(e);
    }

    protected override void OnMouseEnter(EventArgs e)
    {            
        base.OnMouseEnter(e);
            
        // The nearest NDockingPanel ancestor is chosen.
        NDockingPanel panel = GetParents(this).OfType<NDockingPanel>().FirstOrDefault();

        if (panel is not null && !panel.Focused)
        {
            // The panel is focused first and the tree second, so the tree ends up with focus.
            panel.Focus();
            Focus();
        }
    }

    protected override void ProcessItemInserted(NLightUIItem item)
    {
        base.ProcessItemInserted(item);

        if (this.ExpandOnItemInserted)
            this.ExpandAll();
    }

    /// <summary>
    /// Exposes the base class's scroll bars publicly.
    /// </summary>
    public NVScrollBar VerticalScroll => base.VScroll;

    public NHScrollBar HorizontalScroll => base.HScroll;

    private static IEnumerable<Control> GetParents(Control control)
    {
        // Yields each parent in turn and ends with a null once past the top; OfType drops that
        // null.
        while (control is not null)
            yield return control = control.Parent;
    }
}
