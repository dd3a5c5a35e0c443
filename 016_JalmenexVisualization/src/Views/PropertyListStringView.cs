using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces.Behaviors;
using Jalmenex.Visualization.Presenters;
using System.Linq;
using Jalmenex.General;

namespace Jalmenex.Visualization.Views
{
    public partial class PropertyListStringView : UserControl
    {
        private readonly IPropertyListEditorController _presenter;
        private Rectangle _dragBoxFromMouseDown;
        private int _rowIndexFromMouseDown;
        private int _rowIndexOfItemUnderMouseToDrop;

        private readonly AddNewRowBehavior _addNewRowBehavior;

        public PropertyListStringView()
        {
            InitializeComponent();
        }

        internal PropertyListStringView(IPropertyListEditorController presenter) : this()
        {
            _presenter = presenter;
            // Bindings are cleared before the components are disposed, so the BindingSource
            // created below is owned by this container.
            components = new Jalmenex.General.ContainerThatFirstClearBindings(this);

            dataGridListString.AutoGenerateColumns = false;
            // Copying is turned off in code, overriding the designer setting that includes header
            // text.
            dataGridListString.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            
            foreach (var c in presenter.GetColumns().Cast<DataGridViewColumn>())
                dataGridListString.Columns.Add(c);

            dataGridListString.DataSource = new BindingSource(components) { DataSource = presenter.DataCollection };

            _addNewRowBehavior = new AddNewRowBehavior(this, dataGridListString, cell => presenter.IsPropertyBasic(cell.OwningRow.DataBoundItem, cell.OwningColumn.DataPropertyName), presenter.AddNewItem) { NullCellValue = presenter.NullDataValue };
            _addNewRowBehavior.Optimize();
        }

        internal IEnumerable GetData()
        {
            // Rows left empty by the add-new-row behavior, including the placeholder row, are left
            // out of the returned items.
            return from item in _addNewRowBehavior.GetNotEmptyRows(dataGridListString.Rows.Cast<DataGridViewRow>()) select item.DataBoundItem;
        }
        #region Drag From DataGrid and Drop To DataGrid

        private void OnDataGridListString_MouseMove(object sender, MouseEventArgs e)
        {
            // If the mouse moves outside the rectangle, start the drag.
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                return;
            // An empty box means the press was not on a row, so no drag starts; otherwise the drag
            // begins only after the pointer leaves the system drag box around the press point.
            if (_dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                // Proceed with the drag and drop, passing in the grid row.
                dataGridListString.DoDragDrop(dataGridListString.Rows[_rowIndexFromMouseDown], DragDropEffects.Move);
            }
        }

        // Mouse is down; if it's over a row, record the drag start area.
        private void OnDataGridListString_MouseDown(object sender, MouseEventArgs e)
        {
            // HitTest returns -1 for headers and empty space, which leaves no drag box and blocks
            // the Alt swap below.
            _rowIndexFromMouseDown = dataGridListString.HitTest(e.X, e.Y).RowIndex;
            if (_rowIndexFromMouseDown != -1)
            {
                // Remember the point where the mouse down occurred. The DragSize indicates
                // the size that the mouse can move before a drag event should be started.                
                var dragSize = SystemInformation.DragSize;

                // Create a rectangle using the DragSize, with the mouse position being
                // at the center of the rectangle.
                _dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
            }
            else
                // Reset the rectangle if the mouse is not over a row of the grid.
                _dragBoxFromMouseDown = Rectangle.Empty;

            if (ModifierKeys == Keys.Alt)
            {
                // Alt-click swaps the cell values of the clicked row with those of the single
                // selected row, instead of moving a row.
                var selectedRowIndexes = dataGridListString.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().ToList();
                if (_rowIndexFromMouseDown < 0 || selectedRowIndexes.Count != 1) return;
                int rowCount = dataGridListString.RowCount;
                int columnCount = dataGridListString.Rows[0].Cells.Count;
                int rowIndexFromMouseSelected = selectedRowIndexes[0];
                // The last row is the grid's new-item row, so neither end of a swap may be it;
                // with 3 rows, index 2 is refused.
                if (_rowIndexFromMouseDown == rowCount - 1 ||
                    rowIndexFromMouseSelected == rowCount - 1 ||
                    selectedRowIndexes.Count != 1) return;

                var rowFomMouse = dataGridListString.Rows[rowIndexFromMouseSelected];
                var rowTo = dataGridListString.Rows[_rowIndexFromMouseDown];

                // Column 0 is skipped, so each row keeps its first cell and only the remaining
                // values trade places.
                for (int i = 1; i < columnCount; i++) // the first column does not change
                {
                    object temp = rowFomMouse.Cells[i].Value;
                    rowFomMouse.Cells[i].Value = rowTo.Cells[i].Value;
                    rowTo.Cells[i].Value = temp;
                }
            }
        }

        private void OnDataGridListString_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }


        private void OnDataGridListString_DragDrop(object sender, DragEventArgs e)
        {
            Point clientPoint = dataGridListString.PointToClient(new Point(e.X, e.Y));
            _rowIndexOfItemUnderMouseToDrop = dataGridListString.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

            // Drops on a header, on empty space (-1) or on the new-item row (RowCount - 1) are
            // ignored, and the new-item row is not moved, so only existing items trade places.
            if (_rowIndexOfItemUnderMouseToDrop < 0 ||
                _rowIndexOfItemUnderMouseToDrop >= dataGridListString.RowCount - 1 ||
                _rowIndexFromMouseDown < 0 || _rowIndexFromMouseDown >= dataGridListString.RowCount - 1) return;
            if (e.Effect == DragDropEffects.Move)
            {
                var rowToMove = e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;
                // Reordering goes through the presenter with the bound item, not by moving grid
                // rows, because the grid is data-bound to the presenter's collection.
                if (rowToMove != null) _presenter.InsertRow(_rowIndexOfItemUnderMouseToDrop, rowToMove.DataBoundItem);
            }
        }
        #endregion
    }
}
