/*
 * Adds row drag-and-drop and externally handled sorting to a grid. MouseDown records the pressed
 * row and a small box around the press point. A left-button move that leaves that box asks
 * GetDragDropDataFunc for a payload and starts DoDragDrop. DragOver selects the row under the
 * cursor. DragDrop finds the target row, lets CanDragDrop veto or change it, and then raises
 * OnReorder and OnDragCompleted. Sort lets a SortingStart subscriber sort the data itself while
 * the header glyph and sort state are kept consistent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces;

public class NDataGridViewDragDrop : NDataGridView
{
    /// <summary>
    /// This is Rectangle.Empty when the press was not on a row, which blocks any drag from
    /// starting.
    /// </summary>
    private Rectangle _dragBoxFromMouseDown ;
    /// <summary>
    /// Set on DragEnter when the payload carries a Guid or Guid[]; DragLeave reads it.
    /// </summary>
    private bool _isRowDragged;
    private int _rowIndexFromMouseDown;

    private int _rowIndexOfItemUnderMouseToDrop;

    public NDataGridViewDragDrop()
    {
        AllowDrop = true;

        MouseMove += NDataGridViewDragDrop_MouseMove;
        MouseDown += NDataGridViewDragDrop_MouseDown;
        DragOver  += NDataGridViewDragDrop_DragOver;
        DragDrop  += NDataGridViewDragDrop_DragDrop;
        DragEnter += NDataGridViewDragDrop_DragEnter;
        DragLeave += NDataGridViewDragDrop_DragLeave;
    }

    public bool AllowReorder { get; set; } = true;

    public Func<DataGridViewRow, object> GetDragDropDataFunc { get; set; }

    public DragDropEffects DragDropEffect { get; set; } = DragDropEffects.Move;
    
    public CanDragDropFunction CanDragDrop { get; set; }

    public event Action<DataGridViewRow,DataGridViewRow> OnReorder;

    /// <summary>
    /// The callback may rewrite the target row index through the ref parameter before the other
    /// checks use it.
    /// </summary>
    public delegate bool CanDragDropFunction(ref int rowIndex);

    public event EventHandler<SortingStartEventArgs> SortingStart;

    public event Action<DataGridViewRow> OnDragCompleted;
    public event Action OnDragFailed;

    /// <summary>
    /// Raises OnReorder for explicit row indexes; both must be valid Rows indexes.
    /// </summary>
    public void NotifyOnRowsOrderChanged(int movedRowIndex, int insertAfterIndex)
    {
        OnReorder?.Invoke(Rows[movedRowIndex], Rows[insertAfterIndex]);
    }

    private void NDataGridViewDragDrop_DragOver(object sender, DragEventArgs e)
    {
        if(!AllowReorder)
            return;

        //https://msdn.microsoft.com/en-us/library/system.windows.forms.control.mousedown(v=vs.110).aspx
        //We must convert from Screen to Client space.
        Point clientPoint = PointToClient(new(e.X, e.Y));

        //Obtain the item index of the item that is to be move.
        var hti = HitTest(clientPoint.X, clientPoint.Y);

        int overRowIndex = hti.RowIndex;
        // HitTest gives -1 over headers or empty space, so nothing is selected there.
        if(overRowIndex >= 0)
            Rows[overRowIndex].Selected = true;

        // The effect is granted even when no row is under the cursor; DragDrop rejects that case
        // later.
        e.Effect = DragDropEffect;
    }

    private void NDataGridViewDragDrop_DragDrop(object sender, DragEventArgs e)
    {
       if(!AllowReorder)
            return;

        //https://msdn.microsoft.com/en-us/library/system.windows.forms.control.mousedown(v=vs.110).aspx
        //We must convert from Screen to Client space.
        Point clientPoint = PointToClient(new(e.X, e.Y));

        //Obtain the item index of the item that is to be move.
        _rowIndexOfItemUnderMouseToDrop = HitTest(clientPoint.X, clientPoint.Y).RowIndex;

        // A null CanDragDrop counts as allowed. The callback runs first, so a rewritten index is
        // what gets tested for being negative or equal to the source row.
        if(!(CanDragDrop?.Invoke(ref _rowIndexOfItemUnderMouseToDrop) ?? true) || _rowIndexOfItemUnderMouseToDrop < 0 || _rowIndexFromMouseDown == _rowIndexOfItemUnderMouseToDrop)
        {
            OnDragFailed?.Invoke();
            return;
        }

        if(e.Effect == DragDropEffect)
        {
            // OnDragCompleted reports the target row + 1 when moving upward (row 5 dropped on row
            // 2 reports row 3). It reports the target itself when moving downward (row 1 on row 4
            // reports row 4).
            OnReorder?.Invoke(Rows[_rowIndexFromMouseDown], Rows[_rowIndexOfItemUnderMouseToDrop]);

            //Notify that drag drop is completed and provides the resultant row (moved/not moved)
            OnDragCompleted?.Invoke(Rows[_rowIndexFromMouseDown > _rowIndexOfItemUnderMouseToDrop ? _rowIndexOfItemUnderMouseToDrop + 1 : _rowIndexOfItemUnderMouseToDrop]);
        }
    }

    private void NDataGridViewDragDrop_DragEnter(object sender, DragEventArgs e)
    {
        // Only Guid or Guid[] payloads count as row drags.
        _isRowDragged = e.Data != null && (e.Data.GetDataPresent(typeof(Guid)) || e.Data.GetDataPresent(typeof(Guid[])));
    }

    private void NDataGridViewDragDrop_DragLeave(object sender, EventArgs e)
    {
        // Leaving the grid during a drag of any other payload reports failure.
        if(!_isRowDragged)
            OnDragFailed?.Invoke();
    }

    private void NDataGridViewDragDrop_MouseDown(object sender, MouseEventArgs args)
    {
        _rowIndexFromMouseDown = HitTest(args.X, args.Y).RowIndex;
        if(_rowIndexFromMouseDown != -1)
        {
            Size dragSize = SystemInformation.DragSize;

            // The box has the system drag size and is centred on the press point. With a 4x4 drag
            // size and a press at (100,50), it spans (98,48) to (102,52).
            _dragBoxFromMouseDown = new(
                new(args.X - (dragSize.Width / 2), args.Y - (dragSize.Height / 2)),
                dragSize);

            return;
        }

        _dragBoxFromMouseDown = Rectangle.Empty;

    }

    private void NDataGridViewDragDrop_MouseMove(object sender, MouseEventArgs args)
    {
        // This gate uses AllowDrop, not AllowReorder, so disabling reorder does not stop drags
        // from starting.
        if(!AllowDrop) return;

        if((args.Button & MouseButtons.Left) != MouseButtons.Left)
            return;

        if(_dragBoxFromMouseDown == Rectangle.Empty ||
           _dragBoxFromMouseDown.Contains(args.X, args.Y))
            return;

        // A null function or null payload cancels the drag.
        var data = GetDragDropDataFunc?.Invoke(Rows[_rowIndexFromMouseDown]);

        if(data is null)
            return;

        DoDragDrop(data, DragDropEffect);
    }

    /// <summary>
    /// A SortingStart subscriber that sets Handled takes over the sort. In that case only the
    /// visible sort state is updated here, and the base sort is skipped.
    /// </summary>
    public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
    {
        var args = new SortingStartEventArgs(dataGridViewColumn, direction);
        SortingStart?.Invoke(this, args);
        if(!args.Handled)
        {
            base.Sort(dataGridViewColumn, direction);
            return;
        }

        var directionValue = direction is ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;

        //reset glyph direction
        Columns.Cast<DataGridViewColumn>().Where(item => item != dataGridViewColumn).ToList().ForEach(column => column.HeaderCell.SortGlyphDirection = SortOrder.None);

        // Other columns were cleared above, so only the sorted column shows a glyph.
        dataGridViewColumn.HeaderCell.SortGlyphDirection = directionValue;
        // SortedColumn and SortOrder have no setter, so their private fields are set through
        // reflection to keep them in step with the sort done externally.
        typeof(DataGridView).GetField("sortedColumn", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(this, dataGridViewColumn);
        // The private field names are looked up by string. If either is absent, the
        // null-conditional skips the assignment without an error.
        typeof(DataGridView).GetField("sortOrder", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(this, directionValue);
        // Raises Sorted as the base sort would, so listeners run in both paths.
        OnSorted(EventArgs.Empty);


    }

    /// <summary>
    /// Avoid blue when clicking a non-visible grid cell.
    /// </summary>
    protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
    {
        // Negative indexes, such as clearing the current cell, go straight to the base.
        if(columnIndex < 0 || rowIndex < 0)
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);

        // A hidden cell is refused: false is returned and the current cell stays where it was.
        return this[columnIndex, rowIndex].Visible && base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
    }
}
