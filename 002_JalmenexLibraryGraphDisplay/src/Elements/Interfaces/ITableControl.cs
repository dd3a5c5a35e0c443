/*
 * Describes a table with minimum sizes, column separators and per-column widths, raising events
 * when the column count or a column width changes.
 */
namespace Jalmenex.LibraryGraphDisplay.Elements.Interfaces
{
    public interface ITableControl
    {
        double MinWidth { get; }

        double MinHeight { get; }

        double MinColumnWidth { get; }

        event EventHandler<EventArgs> ColumnsCountChanged;

        event EventHandler<EventArgs> ColumnWidthChanged;

        IEnumerable<double> GetColumnSeparators();

        double GetColumnWidth(int columnIndex);

        /// <summary>
        /// Changing the displayed width takes a column index, while the commit call below takes a
        /// separator index instead.
        /// </summary>
        void ChangeDisplayingColumnWidth(int columnIndex, double width);

        void CommitColumnsWidthChanges(int columnSeparatorIndex);
    }
}
