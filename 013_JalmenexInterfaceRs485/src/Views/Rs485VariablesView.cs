using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.InterfaceRs485.Presenters;

namespace Jalmenex.InterfaceRs485.Views;

/// <summary>
/// The device's variable table under its toolbar, above the settings panel of the selected
/// variable. Rows with overlapping addresses are shown in red.
/// </summary>
public sealed class Rs485VariablesView : UserControl
{
    private readonly Rs485VariablesPresenter _presenter;
    private readonly Rs485BaseVariableView _variableSettingsView;
    private readonly DataGridView _grid;

    public PanelCommands PanelCommands { get; }

    public bool RemoveVariableCommandEnabled => _presenter.RemoveVariableCommandEnabled;

    internal Rs485VariablesView(Rs485VariablesPresenter presenter, Rs485BaseVariableView variableSettingsView)
    {
        _presenter = presenter;
        _variableSettingsView = variableSettingsView;
        PanelCommands = new PanelCommands { Dock = DockStyle.Fill };
        _grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            DataSource = presenter.VariableViewModels
        };
        variableSettingsView.Dock = DockStyle.Bottom;
        PanelCommands.Content = _grid;
        Controls.AddRange(new Control[] { PanelCommands, variableSettingsView });

        _grid.SelectionChanged += (sender, args) => SelectVariable(_grid.CurrentRow?.DataBoundItem as VariableViewModelOfTable);
        // Mono moves the selection while a removed row is still in the grid but its item already out of the list, so
        // the rows read the items one too far: the current row is read again once the row is gone. Mono also keeps the
        // table scrolled down where the rows left now fit, with no scrollbar to bring the first ones back: the first row
        // is made current, which scrolls it into view, then the current row again (.NET shows them all already).
        _grid.RowsRemoved += (sender, args) =>
        {
            if (_grid.CurrentCell is { } cell && _grid.DisplayedRowCount(false) < _grid.Rows.Count &&
                _grid.ColumnHeadersHeight + _grid.Rows.GetRowsHeight(DataGridViewElementStates.Visible) <= _grid.ClientSize.Height)
            {
                _grid.CurrentCell = _grid.Rows[0].Cells[cell.ColumnIndex];
                _grid.CurrentCell = cell;
            }
            SelectVariable(_grid.CurrentRow?.DataBoundItem as VariableViewModelOfTable);
        };
        // Delete removes the selected variable from the device, as the remove command does, not only its row.
        _grid.KeyDown += (sender, args) => { if (args.KeyCode == Keys.Delete) presenter.RemoveSelectedVariables(); };
        presenter.PropertyChanged += (sender, args) =>
        {
            if (args.PropertyName == nameof(presenter.IntersectedVariables)) MarkIntersectedVariables();
        };
        presenter.InitializeItemCollection();
    }

    internal NCommand CreateAddVariableCommand() =>
        CreateCommand(string.Empty, Resources.plus, () => _presenter.AddNewVariable());

    internal NCommand CreateReplicateVariableCommand(IWin32Window owner) =>
        CreateCommand(string.Empty, Resources.Copy_16, () => _presenter.ReplicateVariable(owner));

    internal NCommand CreateRemoveVariableCommand() =>
        CreateCommand(Resources.Remove, Resources.remove_variable, () => _presenter.RemoveSelectedVariables());

    /// <summary>
    /// Asks for the new name prefix and postfix of all the device's variables.
    /// </summary>
    internal NCommand CreateRenameVariablesCommand() =>
        CreateCommand(string.Empty, Resources.replace, () =>
        {
            var prefix = new TextBox { Dock = DockStyle.Top, Text = _presenter.GetVariableNamesPrefix() };
            var postfix = new TextBox { Dock = DockStyle.Top, Text = _presenter.GetVariableNamesPostfix() };
            var ok = new Button { Dock = DockStyle.Bottom, Text = "OK", DialogResult = DialogResult.OK };
            using var form = new Form { ClientSize = new Size(240, 80), AcceptButton = ok, FormBorderStyle = FormBorderStyle.FixedDialog };
            form.Controls.AddRange(new Control[] { ok, postfix, prefix });
            if (form.ShowDialog(this) == DialogResult.OK) _presenter.RenameVariables(prefix.Text, postfix.Text);
        });

    private static NCommand CreateCommand(string text, Image image, Action action)
    {
        var command = new NCommand(new NCommandProperties { Text = text });
        command.Properties.ImageInfo.Image = image;
        command.Click += (sender, args) => action();
        return command;
    }

    /// <summary>
    /// The settings panel edits the selected row's variable; its bindings are read again, as the
    /// presenter announces only some of the values that change with the variable.
    /// </summary>
    private void SelectVariable(VariableViewModelOfTable row)
    {
        _presenter.SelectedVariableOfTable = row;
        _presenter.SelectedVariableViewModel = row == null ? VariableViewModel.Empty : _presenter.CreateVariableViewModel(row);
        ReadBindings(_variableSettingsView);
    }

    private static void ReadBindings(Control control)
    {
        foreach (Binding binding in control.DataBindings) binding.ReadValue();
        foreach (Control child in control.Controls) ReadBindings(child);
    }

    private void MarkIntersectedVariables()
    {
        var intersected = _presenter.IntersectedVariables;
        foreach (DataGridViewRow row in _grid.Rows)
            row.DefaultCellStyle.ForeColor = intersected.Contains(row.DataBoundItem) ? Color.Red : Color.Empty;
    }
}
