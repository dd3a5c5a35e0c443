using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces.Behaviors
{
    /// <summary>
    /// Keeps an empty row at the end of a list grid: filling its basic cell adds a new item. Rows
    /// whose basic cells are all empty are not data.
    /// </summary>
    public sealed class AddNewRowBehavior
    {
        private readonly Control _owner;
        private readonly DataGridView _grid;
        private readonly Func<DataGridViewCell, bool> _isBasicCell;
        private readonly Action _addNewItem;

        public AddNewRowBehavior(Control owner, DataGridView grid, Func<DataGridViewCell, bool> isBasicCell, Action addNewItem)
        {
            _owner = owner;
            _grid = grid;
            _isBasicCell = isBasicCell;
            _addNewItem = addNewItem;
        }

        /// <summary>
        /// The value a basic cell of an empty row holds.
        /// </summary>
        public object NullCellValue { get; set; }

        /// <summary>
        /// Starts the behaviour: an item is added for the empty last row, and again each time the
        /// last row is filled in.
        /// </summary>
        public void Optimize()
        {
            _grid.AllowUserToAddRows = false;
            if (_grid.Rows.Count == 0 || !IsEmpty(_grid.Rows[_grid.Rows.Count - 1]))
                _addNewItem();
            _grid.CellEndEdit += (sender, args) =>
            {
                if (args.RowIndex == _grid.Rows.Count - 1 && !IsEmpty(_grid.Rows[args.RowIndex]))
                    _owner.BeginInvoke(_addNewItem);
            };
        }

        public IEnumerable<DataGridViewRow> GetNotEmptyRows(IEnumerable<DataGridViewRow> rows) => rows.Where(row => !IsEmpty(row));

        private bool IsEmpty(DataGridViewRow row)
            => row.Cells.Cast<DataGridViewCell>().Where(_isBasicCell).All(cell => cell.Value == null || Equals(cell.Value, NullCellValue));
    }
}
