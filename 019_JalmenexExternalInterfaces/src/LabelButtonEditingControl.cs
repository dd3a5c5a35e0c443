/*
 * Serves as a DataGridView editing control: a label fills the first column of a one-row table, and
 * a "..." button sits in the second. Both the label text and the control's Value are bound to the
 * Presenter through one BindingSource. Clicking the button asks the presenter to pick a new value,
 * marks the edit as changed and tells the grid the cell is dirty. Presenter and
 * EditingControlDataGridView must both be set before the button is clicked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces;
public class LabelButtonEditingControl : TableLayoutPanel, IDataGridViewEditingControl
{
    private int _rowIndex;
    private DataGridView _dataGridView;
    private bool _editingControlValueChanged;
    private Label _label;
    private object _value;
    /// <summary>
    /// This is also the BindingSource data source; it supplies Text and Value and performs
    /// SelectNewValue.
    /// </summary>
    private ILabelButtonEditingPresenter _presenter;

    private readonly BindingSource _bindingSource;

    private System.ComponentModel.IContainer components;

    public LabelButtonEditingControl()
    {
        // ReSharper disable once InconsistentNaming
        components = new System.ComponentModel.Container();
        // Registered in components, so Dispose releases it.
        _bindingSource = new BindingSource(components);

        ColumnCount = 2;
        RowCount = 1;
        // The first column takes all remaining width for the label; the second has a default style
        // for the button.
        ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        ColumnStyles.Add(new ColumnStyle());
        RowStyles.Add(new RowStyle(SizeType.Percent, 100));

        InitializeComponent();
        // CreateChildControls is an iterator. ToArray runs it to the end, so the label binding and
        // the cell positions placed after the last yield are applied here.
        Controls.AddRange(CreateChildControls().ToArray());
        
        // The binding is two-way: the ValueChanged event follows the PropertyNameChanged pattern,
        // so OnPropertyChanged pushes Value back to the presenter as soon as it changes.
        var binding = new Binding(nameof(Value), _bindingSource, nameof(Value), false, DataSourceUpdateMode.OnPropertyChanged);
            
        DataBindings.Add(binding);
    }

    
    private IEnumerable<Control> CreateChildControls()
    {

        var button = new NButton
        {
            Text = "...",
            Width = 18,
            Height = 16,
            Margin = Padding.Empty,
            ButtonProperties = {ShowFocusRect = false},
            Anchor = AnchorStyles.None
        };

        // The handler dereferences _presenter and _dataGridView without checks, so both must be
        // assigned before the first click.
        button.Click += (_, _) =>
        {
            _presenter.SelectNewValue();
            _editingControlValueChanged = true;
            _dataGridView.NotifyCurrentCellDirty(true);
        };
        yield return button;

        var label = new Label
        {
            AutoSize = false,
            Dock = DockStyle.Fill,
            TextAlign = ContentAlignment.MiddleCenter
        };

        _label = label;
        yield return label;

        // The label shows the presenter's Text property and refreshes when it changes.
        _label.DataBindings.Add(nameof(Label.Text), _bindingSource, nameof(Label.Text), false, DataSourceUpdateMode.OnPropertyChanged);
        
        SetColumn(_label, 0);
        SetColumn(button, 1);
        SetRow(_label, 0);
        SetRow(button, 0);
    }

    public ILabelButtonEditingPresenter Presenter
    {
        get => _presenter;
        set
        {
            // A null presenter is rejected with InvalidOperationException. Assigning the same
            // instance again is a no-op, so the data source is not reset.
            if(value is null)
                throw new InvalidOperationException();

            if(ReferenceEquals(_presenter, value))
                return;

            _presenter = value;
            // Changing the data source rebinds both the label text and Value to the new presenter.
            _bindingSource.DataSource = value;

        }
    }

    public object Value
    {
        get => _value;
        set
        {
            // Equal values return early, so ValueChanged fires only on a real change. This stops
            // the binding and the presenter from echoing a value back and forth.
            if(Equals(_value, value))
                //no need to change
                return;

            _value = value;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public event EventHandler ValueChanged;

    public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
    {
        Font = dataGridViewCellStyle.Font;
        ForeColor = dataGridViewCellStyle.ForeColor;
        BackColor = dataGridViewCellStyle.BackColor;
    }

    public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
    {
        // Every key is left to the grid's own decision.
        return dataGridViewWantsInputKey;
    }

    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
    {
        return EditingControlFormattedValue;
    }

    public void PrepareEditingControlForEdit(bool selectAll)
    {
    }

    public DataGridView EditingControlDataGridView
    {
        get => _dataGridView;
        set => _dataGridView = value;
    }

    /// <summary>
    /// This shares the field behind Value, but setting it here raises no ValueChanged and so does
    /// not reach the binding.
    /// </summary>
    public object EditingControlFormattedValue
    {
        get => _value;
        set => _value = value;
    }

    public int EditingControlRowIndex
    {
        get => _rowIndex;
        set => _rowIndex = value;
    }

    public bool EditingControlValueChanged
    {
        get => _editingControlValueChanged;
        set => _editingControlValueChanged = value;
    }

    public Cursor EditingPanelCursor => Cursor;

    public bool RepositionEditingControlOnValueChange => false;


    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        SuspendLayout();
        // 
        // labelButtonEditingControl
        // 
        Dock = DockStyle.Fill;
        Margin = new Padding(0);
        Padding = new Padding(2);
        Size = new Size(747, 846);
        ResumeLayout(false);
    }

}
