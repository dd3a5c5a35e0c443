/*
 * Code-behind for the editor view that keeps keyboard focus in the column the user last clicked as
 * the selection moves between rows. It routes the delete command and the Ctrl+Shift+N shortcut to
 * the presenter held in DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

public partial class StringGroupEditorView
{
    /// <summary>
    /// Starts at the second column and is replaced whenever the user releases the mouse over a
    /// cell's content.
    /// </summary>
    private DataGridColumn _lastSelectedColumn;

    public StringGroupEditorView()
    {
        InitializeComponent();
        _lastSelectedColumn = DataGrid.Columns[1];
    }

    /// <summary>
    /// Removal runs only when the presenter allows it, so invoking the command on the last
    /// remaining row does nothing.
    /// </summary>
    private void DataGridCommandBinding_OnExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        var presenter = GetPresenter();
        if(presenter.CanRemoveRow())
            presenter.RemoveRow();
    }

    /// <summary>
    /// Moves the current cell to the newly selected row but keeps the remembered column, so typing
    /// continues in the same column.
    /// </summary>
    private void DataGrid_OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
    {
        var dataGrid = (DataGrid) sender;
        var selectedCell = new DataGridCellInfo(dataGrid.SelectedItem, _lastSelectedColumn);
        dataGrid.CurrentCell = selectedCell;
    }

    private void DataGridCell_OnMouseUpHandler(object sender, MouseButtonEventArgs e)
    {
        // Only elements placed directly inside a DataGridCell update the remembered column; clicks
        // elsewhere are ignored.
        if ((sender as FrameworkElement)?.Parent is not DataGridCell selectedCell)
            return;

        _lastSelectedColumn = selectedCell.Column;
    }

    private void DynamicStringsEditorView_OnKeyDown(object sender, KeyEventArgs e)
    {
        // HasFlag requires both Control and Shift but does not exclude extra modifiers, so
        // Ctrl+Shift+Alt+N also adds a row.
        if (e.Key == Key.N && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control | ModifierKeys.Shift))
        {
            GetPresenter().AddRow();
            e.Handled = true;
        }
    }

    private StringGroupEditorPresenter GetPresenter()
    {
        return DataContext as StringGroupEditorPresenter ?? throw new InvalidOperationException();
    }
}
