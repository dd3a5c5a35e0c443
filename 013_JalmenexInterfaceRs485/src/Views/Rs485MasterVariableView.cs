/*
 * Provides the editor panel for one RS-485 master variable: name, comment, type, register and bit,
 * read and write functions, register count, and the three linked variables for start reading,
 * start writing and read/write status. The presenter constructor wraps the presenter in a single
 * BindingSource, and every control is data-bound to that one source. The read and write function
 * lists are bound to view properties whose setters rebuild the combo items. An ErrorProvider on
 * the same source shows field errors, and the three buttons forward to presenter selection
 * methods.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MVP;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485.Presenters;
using Jalmenex.ProgrammableRelay;
using Resources = Jalmenex.ExternalInterfaces.Properties.Resources;

namespace Jalmenex.InterfaceRs485.Views;

/// <summary>
/// A property panel with no logic of its own beyond combo filling: values move between the controls
/// and the presenter only through data bindings and the three button handlers.
/// </summary>
internal sealed class Rs485MasterVariableView : Rs485BaseVariableView
{
    /// <summary>
    /// Lazily created by the getter and replaced by the setter; the combo items mirror this list in
    /// the same order.
    /// </summary>
    private List<Rs485ReadFunction> _readFunctions;

    private List<Rs485WriteFunction> _writeFunctions;

    /// <summary>
    /// Created only by the presenter constructor. It owns the BindingSource and is disposed in
    /// Dispose, so it stays null when the parameterless constructor is used.
    /// </summary>
    private IContainer components;
    private NComboBox regCountCombobox;
    private Label label1;
    private NComboBox writeFuncCombobox;
    private Label writeFuncLabel;
    private Label readFuncLabel;
    private NComboBox readFuncCombobox;
    private NTextBox registerTexBox;
    private NTextBox bitTextBox;
    private Label registerLabel;
    private Label bitLabel;
    private NComboBox typeCombobox;
    private Label typeLabel;
    private NTextBox commentTextBox;
    private Label commentLabel;
    private NTextBox rwStatusVarTextBox;
    private NButton rwStatusButton;
    private Label rwStatusLabel;
    private NTextBox startWriteVarTextBox;
    private NButton startWriteButton;
    private Label startWriteLabel;
    private NTextBox startReadVarTextBox;
    private NButton startReadButton;
    private Label startReadLabel;
    private NTextBox nameTextBox;
    private Label nameLabel;
    private NUIPanel nuiPanel1;
    private NCheckBox nCheckBox1;

    /// <summary>
    /// Список функций для чтения последовательного интерфейса
    /// </summary>
    [Bindable(true, BindingDirection.OneWay)]
    public List<Rs485ReadFunction> ReadFunctionItems
    {
        // The getter never returns null: the first read stores and returns an empty list.
        get => _readFunctions ??= new List<Rs485ReadFunction>();
        set
        {
            // Assigning the same list instance again does nothing, so changes made inside an
            // already assigned list do not reach the combo until a different list is set.
            if (ReferenceEquals(_readFunctions, value)) return;

            _readFunctions = value;
            // The combo index equals the list index, which is what the SelectedIndex binding
            // relies on. Each item's Tag holds the function itself and its Text holds the
            // function's description.
            readFuncCombobox.Items.Clear();
            readFuncCombobox.Items.AddRange((from item in value
                select new NListBoxItem
                {
                    Tag = item,
                    Text = item.GetDescription()
                }));
        }
    }

    /// <summary>
    /// Список функций для записи последовательного интерфейса
    /// </summary>
    [Bindable(true, BindingDirection.OneWay)]
    public List<Rs485WriteFunction> WriteFunctionItems
    {
        get => _writeFunctions ??= new List<Rs485WriteFunction>();
        set
        {
            // Same reference rule as for the read list.
            if (ReferenceEquals(_writeFunctions, value)) return;

            _writeFunctions = value;
            writeFuncCombobox.Items.Clear();
            writeFuncCombobox.Items.AddRange((from item in value
                select new NListBoxItem
                {
                    Tag = item,
                    Text = item.GetDescription()
                }));
        }
    }

    /// <summary>
    /// Creates the controls only, with no presenter, bindings or button handlers, and leaves
    /// components null.
    /// </summary>
    public Rs485MasterVariableView()
    {
        InitializeComponent();
    }

    internal Rs485MasterVariableView(Rs485VariablePresenter presenter) : base(presenter)
    {
        // Must exist before the BindingSource is created, because the source is registered in it
        // for disposal.
        components = new System.ComponentModel.Container();

        InitializeComponent();

        nCheckBox1.ButtonProperties.TooltipInfo.ContentText = Jalmenex.InterfaceRs485.Properties.Resources.String14;

        // The type and register-count combos are filled before their SelectedIndex bindings, so
        // the first bound index refers to an existing item.
        FillTypeComboBox(typeCombobox, _presenter.GetTypeVariableValues());
        regCountCombobox.Items.AddRange(_presenter.GetRegisterCountValues());

        // The collection initializer calls Add, making the presenter the source's only item and
        // the target of every binding below.
        var bindingSource = new BindingSource(components) { _presenter };
        // OnPropertyChanged pushes each edit to the presenter as it happens. The comment binding
        // on the next line uses the default update mode, so the comment is written back only when
        // the field is validated.
        nameTextBox.DataBindings.Add(nameof(nameTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => _presenter.NameVariable), true, DataSourceUpdateMode.OnPropertyChanged);
        commentTextBox.DataBindings.Add(nameof(commentTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.Comment));
        typeCombobox.DataBindings.Add(nameof(typeCombobox.SelectedIndex), bindingSource, BaseViewModel.GetPropertyName(() => _presenter.TypeVariableSelectedIndex), false, DataSourceUpdateMode.OnPropertyChanged);
        registerTexBox.DataBindings.Add(nameof(registerTexBox.Text), bindingSource, nameof(Rs485VariablePresenter.Register), true, DataSourceUpdateMode.OnPropertyChanged);
        bitTextBox.DataBindings.Add(nameof(bitTextBox.Text), bindingSource, nameof(Rs485VariablePresenter.Bit), true, DataSourceUpdateMode.OnPropertyChanged);
        // The bit box and its label share the same flag, so they appear and disappear together.
        bitTextBox.DataBindings.Add(nameof(bitTextBox.Visible), bindingSource, nameof(Rs485VariablePresenter.IsBitVisibled));
        bitLabel.DataBindings.Add(nameof(bitLabel.Visible), bindingSource, BaseViewModel.GetPropertyName(() => _presenter.IsBitVisibled));
        // These three text boxes are read-only, so their bindings only display the presenter's
        // descriptors. The buttons are the only way to change them.
        startReadVarTextBox.DataBindings.Add(nameof(startReadVarTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.StartReadingVariableDescriptor));
        startWriteVarTextBox.DataBindings.Add(nameof(startWriteVarTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.StartWritingVariableDescriptor));
        rwStatusVarTextBox.DataBindings.Add(nameof(rwStatusVarTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.RwStatusVariableDescriptor));
        // The function lists are bound on the view itself through the one-way properties above;
        // their setters rebuild the combo items, so they come before the combos' SelectedIndex bindings.
        DataBindings.Add(nameof(ReadFunctionItems), bindingSource, BaseViewModel.GetPropertyName(() => presenter.ReadFunctions), false, DataSourceUpdateMode.OnPropertyChanged);
        DataBindings.Add(nameof(WriteFunctionItems), bindingSource, BaseViewModel.GetPropertyName(() => presenter.WriteFunctions), false, DataSourceUpdateMode.OnPropertyChanged);
        readFuncCombobox.DataBindings.Add(nameof(readFuncCombobox.SelectedIndex), bindingSource, BaseViewModel.GetPropertyName(() => presenter.ReadFunctionsSelectedIndex), false, DataSourceUpdateMode.OnPropertyChanged);
        writeFuncCombobox.DataBindings.Add(nameof(writeFuncCombobox.SelectedIndex), bindingSource, BaseViewModel.GetPropertyName(() => presenter.WriteFunctionsSelectedIndex), false, DataSourceUpdateMode.OnPropertyChanged);
        // The register-count label and combo share the same visibility flag.
        label1.DataBindings.Add(nameof(label1.Visible), bindingSource, BaseViewModel.GetPropertyName(() => presenter.IsRegisterCountVisibled));
        regCountCombobox.DataBindings.Add(nameof(regCountCombobox.Visible), bindingSource, BaseViewModel.GetPropertyName(() => presenter.IsRegisterCountVisibled));
        regCountCombobox.DataBindings.Add(nameof(regCountCombobox.SelectedIndex), bindingSource, BaseViewModel.GetPropertyName(() => presenter.RegisterCountSelectedIndex), false, DataSourceUpdateMode.OnPropertyChanged);
        // Both Checked and Enabled are driven from the presenter, and Checked is also written back
        // on each change.
        nCheckBox1.DataBindings.Add(nameof(nCheckBox1.Checked), bindingSource, BaseViewModel.GetPropertyName(() => presenter.WritedVariableToChanged), false, DataSourceUpdateMode.OnPropertyChanged);
        nCheckBox1.DataBindings.Add(nameof(nCheckBox1.Enabled), bindingSource, BaseViewModel.GetPropertyName(() => presenter.WritedVariableToChangedEnabled), false, DataSourceUpdateMode.OnPropertyChanged);

        // Not kept in a field. It reads per-property errors from the presenter through the shared
        // source and marks the bound controls with the warning icon, without blinking.
        var provider = new ErrorProvider(this)
        {
            Icon = Resources.warning_2099,
            DataSource = bindingSource,
            BlinkStyle = ErrorBlinkStyle.NeverBlink
        };

        // The handlers keep no state; each click calls one presenter selection method.
        startReadButton.Click += (_, _) => OnStartReadingButtonClick();
        startWriteButton.Click += (_, _) => OnStartWritingButtonClick();
        rwStatusButton.Click += (_, _) => OnRwStatusButtonClick();

    }

    private void OnRwStatusButtonClick()
    {
        _presenter.SelectRwStatusVariable();
    }

    private void OnStartWritingButtonClick()
    {
        _presenter.SelectStartWritingVariable();
    }

    private void OnStartReadingButtonClick()
    {
        _presenter.SelectStartReadingVariable();
    }

    protected override void Dispose(bool disposing)
    {
        // The null check covers the parameterless constructor, which never creates components.
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the child controls and applies their localized layout and text from resources. It
    /// gives them the same palette and places them all on one etched panel, with layout suspended
    /// until the end.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(Rs485MasterVariableView));
        regCountCombobox = new NComboBox();
        label1 = new Label();
        writeFuncCombobox = new NComboBox();
        writeFuncLabel = new Label();
        readFuncLabel = new Label();
        readFuncCombobox = new NComboBox();
        registerTexBox = new NTextBox();
        bitTextBox = new NTextBox();
        registerLabel = new Label();
        bitLabel = new Label();
        typeCombobox = new NComboBox();
        typeLabel = new Label();
        commentTextBox = new NTextBox();
        commentLabel = new Label();
        rwStatusVarTextBox = new NTextBox();
        rwStatusButton = new NButton();
        rwStatusLabel = new Label();
        startWriteVarTextBox = new NTextBox();
        startWriteButton = new NButton();
        startWriteLabel = new Label();
        startReadVarTextBox = new NTextBox();
        startReadButton = new NButton();
        startReadLabel = new Label();
        nameTextBox = new NTextBox();
        nameLabel = new Label();
        nuiPanel1 = new NUIPanel();
        nCheckBox1 = new NCheckBox();
        nuiPanel1.SuspendLayout();
        SuspendLayout();
        resources.ApplyResources(regCountCombobox, "regCountCombobox");
        regCountCombobox.ListProperties.ColumnOnLeft = false;
        regCountCombobox.Name = "regCountCombobox";
        regCountCombobox.Palette.BaseScheme = ColorScheme.Blue;
        regCountCombobox.Palette.BlendStyle = BlendStyle.GradientLinear;
        regCountCombobox.Palette.Window = Color.FromArgb(245, 245, 245);
        resources.ApplyResources(label1, "label1");
        label1.BackColor = Color.Transparent;
        label1.Name = "label1";
        resources.ApplyResources(writeFuncCombobox, "writeFuncCombobox");
        writeFuncCombobox.ListProperties.ColumnOnLeft = false;
        writeFuncCombobox.Name = "writeFuncCombobox";
        writeFuncCombobox.Palette.BaseScheme = ColorScheme.Blue;
        writeFuncCombobox.Palette.BlendStyle = BlendStyle.GradientLinear;
        writeFuncCombobox.Palette.Window = Color.FromArgb(245, 245, 245);
        resources.ApplyResources(writeFuncLabel, "writeFuncLabel");
        writeFuncLabel.BackColor = Color.Transparent;
        writeFuncLabel.Name = "writeFuncLabel";
        resources.ApplyResources(readFuncLabel, "readFuncLabel");
        readFuncLabel.BackColor = Color.Transparent;
        readFuncLabel.Name = "readFuncLabel";
        resources.ApplyResources(readFuncCombobox, "readFuncCombobox");
        readFuncCombobox.ListProperties.ColumnOnLeft = false;
        readFuncCombobox.Name = "readFuncCombobox";
        readFuncCombobox.Palette.BaseScheme = ColorScheme.Blue;
        readFuncCombobox.Palette.BlendStyle = BlendStyle.GradientLinear;
        readFuncCombobox.Palette.Window = Color.FromArgb(245, 245, 245);
        resources.ApplyResources(registerTexBox, "registerTexBox");
        registerTexBox.InputMode = TextBoxInputMode.MaskedText;
        registerTexBox.Name = "registerTexBox";
        registerTexBox.Palette.BaseScheme = ColorScheme.Blue;
        registerTexBox.Palette.BlendStyle = BlendStyle.GradientLinear;
        registerTexBox.Palette.Window = Color.FromArgb(245, 245, 245);
        resources.ApplyResources(bitTextBox, "bitTextBox");
        bitTextBox.InputMode = TextBoxInputMode.MaskedText;
        bitTextBox.Name = "bitTextBox";
        bitTextBox.Palette.BaseScheme = ColorScheme.Blue;
        bitTextBox.Palette.BlendStyle = BlendStyle.GradientLinear;
        bitTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        resources.ApplyResources(registerLabel, "registerLabel");
        registerLabel.BackColor = Color.Transparent;
        registerLabel.Name = "registerLabel";
        resources.ApplyResources(bitLabel, "bitLabel");
        bitLabel.BackColor = Color.Transparent;
        bitLabel.Name = "bitLabel";
        resources.ApplyResources(typeCombobox, "typeCombobox");
        typeCombobox.ListProperties.ColumnOnLeft = false;
        typeCombobox.Name = "typeCombobox";
        typeCombobox.Palette.BaseScheme = ColorScheme.Blue;
        typeCombobox.Palette.BlendStyle = BlendStyle.GradientLinear;
        typeCombobox.Palette.Window = Color.FromArgb(245, 245, 245);
        resources.ApplyResources(typeLabel, "typeLabel");
        typeLabel.BackColor = Color.Transparent;
        typeLabel.Name = "typeLabel";
        resources.ApplyResources(commentTextBox, "commentTextBox");
        commentTextBox.Name = "commentTextBox";
        commentTextBox.Palette.BaseScheme = ColorScheme.Blue;
        commentTextBox.Palette.BlendStyle = BlendStyle.GradientLinear;
        commentTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        resources.ApplyResources(commentLabel, "commentLabel");
        commentLabel.BackColor = Color.Transparent;
        commentLabel.Name = "commentLabel";
        resources.ApplyResources(rwStatusVarTextBox, "rwStatusVarTextBox");
        rwStatusVarTextBox.Name = "rwStatusVarTextBox";
        rwStatusVarTextBox.Palette.BaseScheme = ColorScheme.Blue;
        rwStatusVarTextBox.Palette.BlendStyle = BlendStyle.GradientLinear;
        rwStatusVarTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        rwStatusVarTextBox.ReadOnly = true;
        resources.ApplyResources(rwStatusButton, "rwStatusButton");
        rwStatusButton.Name = "rwStatusButton";
        rwStatusButton.Palette.BaseScheme = ColorScheme.Blue;
        rwStatusButton.Palette.BlendStyle = BlendStyle.GradientLinear;
        rwStatusButton.Palette.Window = Color.FromArgb(245, 245, 245);
        rwStatusButton.UseVisualStyleBackColor = false;
        resources.ApplyResources(rwStatusLabel, "rwStatusLabel");
        rwStatusLabel.BackColor = Color.Transparent;
        rwStatusLabel.Name = "rwStatusLabel";
        resources.ApplyResources(startWriteVarTextBox, "startWriteVarTextBox");
        startWriteVarTextBox.Name = "startWriteVarTextBox";
        startWriteVarTextBox.Palette.BaseScheme = ColorScheme.Blue;
        startWriteVarTextBox.Palette.BlendStyle = BlendStyle.GradientLinear;
        startWriteVarTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        startWriteVarTextBox.ReadOnly = true;
        resources.ApplyResources(startWriteButton, "startWriteButton");
        startWriteButton.Name = "startWriteButton";
        startWriteButton.Palette.BaseScheme = ColorScheme.Blue;
        startWriteButton.Palette.BlendStyle = BlendStyle.GradientLinear;
        startWriteButton.Palette.Window = Color.FromArgb(245, 245, 245);
        startWriteButton.UseVisualStyleBackColor = false;
        resources.ApplyResources(startWriteLabel, "startWriteLabel");
        startWriteLabel.BackColor = Color.Transparent;
        startWriteLabel.Name = "startWriteLabel";
        resources.ApplyResources(startReadVarTextBox, "startReadVarTextBox");
        startReadVarTextBox.Name = "startReadVarTextBox";
        startReadVarTextBox.Palette.BaseScheme = ColorScheme.Blue;
        startReadVarTextBox.Palette.BlendStyle = BlendStyle.GradientLinear;
        startReadVarTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        startReadVarTextBox.ReadOnly = true;
        resources.ApplyResources(startReadButton, "startReadButton");
        startReadButton.Name = "startReadButton";
        startReadButton.Palette.BaseScheme = ColorScheme.Blue;
        startReadButton.Palette.BlendStyle = BlendStyle.GradientLinear;
        startReadButton.Palette.Window = Color.FromArgb(245, 245, 245);
        startReadButton.UseVisualStyleBackColor = false;
        resources.ApplyResources(startReadLabel, "startReadLabel");
        startReadLabel.BackColor = Color.Transparent;
        startReadLabel.Name = "startReadLabel";
        resources.ApplyResources(nameTextBox, "nameTextBox");
        nameTextBox.Name = "nameTextBox";
        nameTextBox.Palette.BaseScheme = ColorScheme.Blue;
        nameTextBox.Palette.BlendStyle = BlendStyle.GradientLinear;
        nameTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
        resources.ApplyResources(nameLabel, "nameLabel");
        nameLabel.BackColor = Color.Transparent;
        nameLabel.Name = "nameLabel";
        resources.ApplyResources(nuiPanel1, "nuiPanel1");
        nuiPanel1.BackColor = Color.Transparent;
        nuiPanel1.Border.Style = BorderStyle3D.Etched;
        nuiPanel1.Controls.Add(nCheckBox1);
        nuiPanel1.Controls.Add(nameTextBox);
        nuiPanel1.Controls.Add(registerLabel);
        nuiPanel1.Controls.Add(commentTextBox);
        nuiPanel1.Controls.Add(typeLabel);
        nuiPanel1.Controls.Add(startWriteLabel);
        nuiPanel1.Controls.Add(readFuncCombobox);
        nuiPanel1.Controls.Add(writeFuncCombobox);
        nuiPanel1.Controls.Add(startReadLabel);
        nuiPanel1.Controls.Add(startWriteButton);
        nuiPanel1.Controls.Add(rwStatusLabel);
        nuiPanel1.Controls.Add(commentLabel);
        nuiPanel1.Controls.Add(rwStatusButton);
        nuiPanel1.Controls.Add(bitTextBox);
        nuiPanel1.Controls.Add(startReadButton);
        nuiPanel1.Controls.Add(label1);
        nuiPanel1.Controls.Add(readFuncLabel);
        nuiPanel1.Controls.Add(bitLabel);
        nuiPanel1.Controls.Add(typeCombobox);
        nuiPanel1.Controls.Add(nameLabel);
        nuiPanel1.Controls.Add(regCountCombobox);
        nuiPanel1.Controls.Add(startReadVarTextBox);
        nuiPanel1.Controls.Add(registerTexBox);
        nuiPanel1.Controls.Add(writeFuncLabel);
        nuiPanel1.Controls.Add(rwStatusVarTextBox);
        nuiPanel1.Controls.Add(startWriteVarTextBox);
        nuiPanel1.FillInfo.Draw = false;
        nuiPanel1.FillInfo.FillStyle = FillStyle.Transparent;
        nuiPanel1.Name = "nuiPanel1";
        nuiPanel1.Palette.BaseScheme = ColorScheme.Blue;
        nuiPanel1.Palette.BlendStyle = BlendStyle.GradientLinear;
        nuiPanel1.Palette.Window = Color.FromArgb(245, 245, 245);
        resources.ApplyResources(nCheckBox1, "nCheckBox1");
        nCheckBox1.ButtonProperties.BorderOffset = 2;
        nCheckBox1.Name = "nCheckBox1";
        nCheckBox1.Palette.BaseScheme = ColorScheme.Blue;
        nCheckBox1.Palette.BlendStyle = BlendStyle.GradientLinear;
        nCheckBox1.Palette.Window = Color.FromArgb(245, 245, 245);
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.Transparent;
        Controls.Add(nuiPanel1);
        DoubleBuffered = true;
        Name = "Rs485MasterVariableView";
        nuiPanel1.ResumeLayout(false);
        nuiPanel1.PerformLayout();
        ResumeLayout(false);

    }
}
