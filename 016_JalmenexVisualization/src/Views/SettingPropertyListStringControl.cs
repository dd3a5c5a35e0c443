/*
 * Lets the user edit a string list in a grid. The list is a dictionary taken from the presenter's
 * PropertyListString. Loading puts the dictionary values into rows. Adding or removing rows
 * renumbers the first column, and every validated cell recomputes lengths and error marks. When
 * the grid loses focus, the rows are written back into the same dictionary object. Rows can be
 * reordered by dragging, or swapped by Alt-clicking: MouseDown records the pressed row, and
 * MouseMove and DragDrop read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Properties;

// ReSharper disable CheckNamespace
namespace Jalmenex.Visualization.Views
{
    // ReSharper disable once UnusedMember.Global
    public partial class SettingPropertyListStringControl : UserControl
    {
        /// <summary>
        /// Supplies the ElementLength limit and the Display.CanDrawText check used by
        /// CheckUserInput.
        /// </summary>
        private readonly ControlElement _control;
        private readonly BindingEditBasePresenter<object> _presenter;
        private IWindowsFormsEditorService _editorService;
        /// <summary>
        /// Keyed by row number; it is rebuilt from the grid on every Leave.
        /// </summary>
        private readonly Dictionary<ushort, string> _dictionary;

        /// <summary>
        /// Rectangle.Empty here means no drag is pending.
        /// </summary>
        private Rectangle _dragBoxFromMouseDown;
        private int _rowIndexFromMouseDown;
        private int _rowIndexOfItemUnderMouseToDrop;

        /// <summary>
        /// The designer sets every header to the KeyNotFound resource, so the real captions are set
        /// here after InitializeComponent.
        /// </summary>
        public SettingPropertyListStringControl()
        {
            InitializeComponent();
            dataGridListString.Columns["columnValue"].HeaderText = Resources.String53;
            dataGridListString.Columns["columnText"].HeaderText = Resources.String4;
            dataGridListString.Columns["columnLength"].HeaderText = Resources.String70;
            dataGridListString.TopLeftHeaderCell.Value = "№";
        }

        /// <summary>
        /// The cast throws InvalidCastException unless presenter.PropertyValue is a
        /// PropertyListString.
        /// </summary>
        internal
        SettingPropertyListStringControl(BindingEditBasePresenter<object> presenter,
                                              IWindowsFormsEditorService editorService, ControlElement control) : this()
        {
            // Gives the designer's Dispose a non-null container to dispose.
            components = new Container();
            _control = control;
            _presenter = presenter;
            _editorService = editorService;
            _dictionary = ((PropertyListString)_presenter.PropertyValue).StringList;
            LoadStringList();
        }

        private void LoadStringList()
        {
            // The original dictionary keys are dropped. Rows are added with an empty number cell,
            // and RowsAdded fills it with 0..n-1 in the order the values are enumerated.
            dataGridListString.Rows.Clear();
            foreach (string s in _dictionary.Values)
            {
                dataGridListString.Rows.Add(null, s);
            }
            RecalculateRowsLength();
            CheckUserInput();
        }

        /// <summary>
        /// Rebuilds the dictionary from scratch, so a row deleted in the grid also disappears from
        /// the list.
        /// </summary>
        private void dataGridListString_Leave(object sender, EventArgs e)
        {
            _dictionary.Clear();
            // Commits the cell being edited so its text is included.
            dataGridListString.CommitEdit(DataGridViewDataErrorContexts.Commit);

            // Stops at RowCount - 1 to skip the grid's empty new-row placeholder. The row numbers
            // are unique, so Add does not meet a duplicate key. Null text is stored as an empty
            // string.
            for (int i = 0; i < dataGridListString.RowCount - 1; i++)
            {
                ushort   key   = Convert.ToUInt16(dataGridListString["columnValue", i].Value);
                string   value = dataGridListString["columnText", i].Value?.ToString() ?? string.Empty;
                _dictionary.Add(key, value);
            }
        }


        private void dataGridListString_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            
            // Renumbers every real row; for example, after removing row 1 of 0,1,2, the remaining
            // rows become 0,1.
            RecalculateRowIndexes();
        }

        private void dataGridListString_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            RecalculateRowIndexes();
        }

        private void dataGridListString_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Index 1 is columnText, the editable column; the number and length columns get a
            // tinted background.
            if (e.ColumnIndex == 1) return;

            e.CellStyle.BackColor = SystemColors.GradientInactiveCaption;
        }

        private void RecalculateRowIndexes()
        {
            for (int i = 0; i < dataGridListString.RowCount - 1; i++)
            {
                dataGridListString.Rows[i].Cells["columnValue"].Value = i;
            }
        }

        /// <summary>
        /// Runs after each cell edit, so the length figures and error marks stay current.
        /// </summary>
        private void dataGridListString_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            RecalculateRowsLength();
            CheckUserInput();
        }

        /// <summary>
        /// Example: with ElementLength 10, a 12-character text marks its length cell with String71.
        /// Rows whose text is null are skipped, so their earlier error text stays.
        /// </summary>
        private void CheckUserInput()
        {
            // ReSharper disable once UseIndexedProperty
            object length = _control.GetProperty("ElementLength").Value;

            for (int i = 0; i < dataGridListString.RowCount - 1; i++)
            {
                object val = dataGridListString.Rows[i].Cells["columnText"].Value;
                if (val == null) continue;

                dataGridListString.Rows[i].Cells["columnLength"].ErrorText =
                    val.ToString().Length > Convert.ToUInt16(length) ? Resources.String71 : string.Empty;

                dataGridListString.Rows[i].Cells["columnText"].ErrorText = 
                    _control.Display.CanDrawText(val.ToString()) ? string.Empty : Resources.IllegalSymbols;
            }
        }

        private void RecalculateRowsLength()
        {
            for (int i = 0; i < dataGridListString.RowCount - 1; i++)
            {
                object val = dataGridListString.Rows[i].Cells["columnText"].Value;
                // A null text counts as length 0.
                dataGridListString.Rows[i].Cells["columnLength"].Value = val?.ToString().Length ?? 0;
             }
        }

        private void dataGridListString_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left) return;

            if (_dragBoxFromMouseDown == Rectangle.Empty) return;

            // If the mouse moves outside the rectangle, start the drag.
            if (!_dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                // The drag starts only after the mouse leaves a SystemInformation.DragSize box
                // centred on the press point; the row pressed becomes the drag data.
                dataGridListString.DoDragDrop(dataGridListString.Rows[_rowIndexFromMouseDown], DragDropEffects.Move);
            }
        }

        private void dataGridListString_MouseDown(object sender, MouseEventArgs e)
        {
            // HitTest returns -1 for headers or empty space, which clears the drag box.
            _rowIndexFromMouseDown = dataGridListString.HitTest(e.X, e.Y).RowIndex;
            if (_rowIndexFromMouseDown != -1)
            {
                Size dragSize = SystemInformation.DragSize;
                _dragBoxFromMouseDown = new Rectangle(
                    new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
            }
            else
                _dragBoxFromMouseDown = Rectangle.Empty;

            // Alt-click swaps the values from column 1 onward between the selected row and the
            // clicked row, keeping the numbers in column 0. Neither row may be the new-row
            // placeholder.
            if (ModifierKeys == Keys.Alt)
            {
                if (dataGridListString.SelectedRows.Count != 1) return;
                int    rowCount   = dataGridListString.RowCount;
                int    colCount   = dataGridListString.Rows[0].Cells.Count;
                int    selectRow  = dataGridListString.SelectedRows[0].Index;
                if (_rowIndexFromMouseDown < 0 || _rowIndexFromMouseDown == rowCount - 1 || selectRow == rowCount - 1 ||
                    dataGridListString.SelectedRows.Count != 1) return;

                DataGridViewRow selectDataRow   = dataGridListString.Rows[selectRow];
                DataGridViewRow dataRowFromMouse = dataGridListString.Rows[_rowIndexFromMouseDown];

                for (int i = 1; i < colCount; i++)
                {
                    object strCell = selectDataRow.Cells[i].Value;
                    selectDataRow.Cells[i].Value = dataRowFromMouse.Cells[i].Value;
                    dataRowFromMouse.Cells[i].Value = strCell;
                }
            }
        }

        private void dataGridListString_DragOver(object sender, DragEventArgs e)
        {
            // Every drag over the grid is accepted as a move.
            e.Effect = DragDropEffects.Move;
        }

        private void dataGridListString_DragDrop(object sender, DragEventArgs e)
        {
            // Drop coordinates are in screen space, so they are converted before the hit test.
            Point clientPoint = dataGridListString.PointToClient(new Point(e.X, e.Y));
            _rowIndexOfItemUnderMouseToDrop = dataGridListString.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

            if (_rowIndexOfItemUnderMouseToDrop < 0 ||
                _rowIndexOfItemUnderMouseToDrop >= dataGridListString.RowCount - 1 ||
                _rowIndexFromMouseDown < 0 || _rowIndexFromMouseDown >= dataGridListString.RowCount - 1) return;

            if (e.Effect == DragDropEffects.Move)
            {
                var rowToMove = e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;
                // The row is removed before it is inserted, so the target index then counts the
                // shortened list. Rows A,B,C,D dragged from 0 onto 2 become B,C,A,D, while dragged
                // from 3 onto 1 they become A,D,B,C. RowsRemoved and RowsAdded then renumber the
                // rows.
                dataGridListString.Rows.RemoveAt(_rowIndexFromMouseDown);

                if (rowToMove != null)
                    dataGridListString.Rows.Insert(_rowIndexOfItemUnderMouseToDrop, rowToMove);
            }
        }
    }
}
