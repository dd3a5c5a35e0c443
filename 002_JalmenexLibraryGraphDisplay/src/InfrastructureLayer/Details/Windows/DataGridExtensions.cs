/*
 * Gets the visual cell of a DataGrid at a given row and column index, even when virtualization has
 * not yet created its container. GetCell gets the row through GetRow, searches that row's visual
 * tree for the cells presenter, and asks the presenter for the cell container. Both the row lookup
 * and the cell lookup retry once after scrolling the target into view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;

public static class DataGridExtensions
{
    /// <summary>
    /// Получает ячейку по заданным строке и столбцу
    /// </summary>
    /// <param name="grid">Таблица</param>
    /// <param name="row">Номер строки</param>
    /// <param name="column">Номер колонки</param>
    public static DataGridCell GetCell(this DataGrid grid, int row, int column)
    {
        var rowContainer = grid.GetRow(row);

        var presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);

        // ContainerFromIndex returns null for a column whose cell container has not been
        // generated, for example one that is scrolled out of view.
        var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);

        if (cell is not null)
        {
            return cell;
        }

        // now try to bring into view and retrieve the cell
        grid.ScrollIntoView(rowContainer, grid.Columns[column]);
        cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);

        return cell;
    }

    /// <summary>
    /// Получить строку и таблице по номеру
    /// </summary>
    /// <param name="dataGrid">Таблица</param>
    /// <param name="rowIndex">Индекс строки</param>
    private static DataGridRow GetRow(this DataGrid dataGrid, int rowIndex)
    {
        var row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);

        if (row is not null)
        {
            return row;
        }

        // Scrolling to the item and then forcing UpdateLayout makes the generator build the row
        // container now, so the second lookup can find it.
        dataGrid.ScrollIntoView(dataGrid.Items[rowIndex]);
        dataGrid.UpdateLayout();

        row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);

        return row;
    }

    private static T GetVisualChild<T>(Visual parent) where T : Visual
    {
        // The search is depth-first. It returns the first descendant of type T, searching each
        // child's whole subtree before the next sibling, and returns null if there is none.
        var child = default(T);

        var numVisuals = VisualTreeHelper.GetChildrenCount(parent);

        for (var i = 0; i < numVisuals; i++)
        {
            var visual = (Visual)VisualTreeHelper.GetChild(parent, i);

            child = visual as T;

            if (child is null)
            {
                child = GetVisualChild<T>(visual);
            }

            if (child is not null)
            {
                break;
            }
        }
        return child;
    }
}
