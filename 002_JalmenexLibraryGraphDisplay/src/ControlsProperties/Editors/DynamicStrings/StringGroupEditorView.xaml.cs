/*
 * Code-behind for the string group grid. It remembers the column the user last clicked, so moving
 * between rows keeps that column current. It also routes the bound delete command and the
 * Ctrl+Shift+N shortcut to the presenter held in DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

public partial class StringGroupEditorView
{
    /// <summary>
    /// Starts as the second column, set in the constructor. Changes only when a click lands inside
    /// a cell.
    /// </summary>
    private DataGridColumn? _lastSelectedColumn;

    public StringGroupEditorView()
    {
        InitializeComponent();

        // The grid defined in XAML must have at least two columns, or this index throws.
        _lastSelectedColumn = DataGrid.Columns[1];
    }

    /// <summary>
    /// Removes the selected row only when the presenter allows it; otherwise the command does
    /// nothing.
    /// </summary>
    private void DataGridCommandBinding_OnExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        var presenter = GetPresenter();

        if (presenter.CanRemoveRow())
        {
            presenter.RemoveRow();
        }
    }

    private void DataGrid_OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
    {
        // ReSharper disable once SuggestVarOrType_Elsewhere

        var dataGrid = (DataGrid)sender;

        var lastSelectedColumn = _lastSelectedColumn;

        // Prevents changing the selected column when changing the selected row.

        dataGrid.CurrentCell = new DataGridCellInfo(dataGrid.SelectedItem, lastSelectedColumn!);
    }

    private void DataGridCell_OnMouseUpHandler(object sender, MouseButtonEventArgs e)
    {
        if (sender is not FrameworkElement element) return;

        // Only clicks whose element sits directly inside a DataGridCell change the remembered
        // column.
        if (element.Parent is not DataGridCell cell) return;

        _lastSelectedColumn = cell.Column;
    }

    private void DynamicStringsEditorView_OnKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.N) return;

        var isControlPressed = (e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
        var isShiftPressed = (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;

        // Both modifiers must be held. Extra ones such as Alt do not block the shortcut, because
        // each flag is tested on its own.
        if (!isControlPressed || !isShiftPressed) return;

        var presenter = GetPresenter();

        presenter.AddRow();

        // Marks the key as handled so the keystroke does not go on to other handlers.
        e.Handled = true;
    }

    private StringGroupEditorPresenter GetPresenter()
    {
        return DataContext as StringGroupEditorPresenter ?? throw new InvalidOperationException();
    }
}
