/*
 * Edits one RS-485 master device in a WinForms panel by binding designer-built text boxes, check
 * boxes, a combo box and colored labels to properties of an Rs485DevicePresenter through one
 * shared BindingSource. Edits flow to the presenter, and its change notifications refresh the
 * controls. The base view gets a variable view built from the presenter's
 * CreateVariablePresenter(VariableViewModel.Empty), whose add, replicate, remove and rename
 * commands are placed on the variables toolbar. InitializeComponent must run before any binding,
 * because it creates the controls the bindings attach to.
 */
using MVP;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.InterfaceRs485.Presenters;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalmenex.InterfaceRs485.Views
{
    public sealed class Rs485MasterDeviceView : Rs485BaseDeviceView
    {
        #region  Properties

        #region DataBindedProperties

        /// <summary>
        /// A one-way binding to the variables source writes this, which turns the remove command on
        /// or off.
        /// </summary>
        [Bindable(true, BindingDirection.OneWay)]
        public bool RemoveButtonEnabled
        {
            get => _removeVariableCommand.Enabled;
            set => _removeVariableCommand.Enabled = value;
        }

        /// <summary>
        /// Passes the rename command's Enabled flag through, so a binding on this view can switch
        /// the command.
        /// </summary>
        [Bindable(true, BindingDirection.OneWay)]
        public bool RenameButtonEnabled
        {
            get => _renameVariablesCommand.Enabled;
            set => _renameVariablesCommand.Enabled = value;
        }

        #endregion
        #endregion
        #region Fields

        /// <summary>
        /// Kept after construction so the two bindable properties can reach the commands that were
        /// put on the toolbar.
        /// </summary>
        private readonly NCommand _removeVariableCommand;
        private readonly NCommand _renameVariablesCommand;

        #endregion

        #region Methods

        #region Constructors
        /// <for winform designer>
        public Rs485MasterDeviceView() => InitializeComponent();

        /// <summary>
        /// Builds the whole view from a presenter; the parameterless constructor only lays out
        /// controls and adds no bindings.
        /// </summary>
        internal Rs485MasterDeviceView(Rs485DevicePresenter presenter)
            : base(presenter, new Rs485MasterVariableView(presenter.CreateVariablePresenter(VariableViewModel.Empty)))
        {
            //Внимательно! Компонента отсутствует в WinformDesigner!
            //Поэтому если надо ее добавить то необходимо в дизайнер панели добавить вариабельный контрол, чтобы дизайнер не сломался.
            components = new System.ComponentModel.Container();
            InitializeComponent();
            // The toolbar can only be added once InitializeComponent has created nuiPanel1.
            nuiPanel1.Controls.Add(_toolBar);
            panel1.SetDoubleBuffered(true);
            // The list is refilled from the presenter before the SelectedIndex binding is added,
            // so the bound index counts against the presenter's options only.
            useGroupRequestsComboBox.Items.Clear();
            useGroupRequestsComboBox.Items.AddRange(presenter.GetGroupRequestOptions());
            // One source over the presenter serves every field binding and the error provider
            // below, so all of them follow the same object.
            var bindingSource = new BindingSource(components) { presenter };
            // Bindings added without an update mode use the WinForms default, OnValidation, so
            // typed text reaches the presenter when the box loses focus.
            nameTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => nameTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.NameDevice), true);
            // OnPropertyChanged sends each tick of the check box to the presenter at once.
            eldByteCheckBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldByteCheckBox.Checked), bindingSource, BaseViewModel.GetPropertyName(() => presenter.IsElderByteForward), false, DataSourceUpdateMode.OnPropertyChanged);
            eldRegCheckBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldRegCheckBox.Checked), bindingSource, BaseViewModel.GetPropertyName(() => presenter.IsElderRegForward), false, DataSourceUpdateMode.OnPropertyChanged);
            addressTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => addressTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.Address), true);
            useGroupRequestsComboBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => useGroupRequestsComboBox.SelectedIndex), bindingSource, BaseViewModel.GetPropertyName(() => presenter.UseGroupRequestIndex), false, DataSourceUpdateMode.OnPropertyChanged);
            // The count is written back only on validation, while its Enabled state follows
            // UseGroupRequests, so the box can be edited only when group requests are on.
            registersPerRequestCountTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => registersPerRequestCountTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.RegistersPerRequestCount), false, DataSourceUpdateMode.OnValidation);
            registersPerRequestCountTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => registersPerRequestCountTextBox.Enabled), bindingSource, BaseViewModel.GetPropertyName(() => presenter.UseGroupRequests), false, DataSourceUpdateMode.OnPropertyChanged);
            commentTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => commentTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.Comment));
            pollingTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => pollingTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.Polling), true);
            timeoutTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => timeoutTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.TimeOut), true);
            attemptsTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => attemptsTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.Attemps), true);
            // These descriptor boxes are read-only; they change only when the presenter's
            // selection calls, started by the buttons below, update the bound properties.
            statusVarTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => statusVarTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.StatusVariableDescriptor));
            enablePVarTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => enablePVarTextBox.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.EnablePollingVariableDescriptor));
            // Binds the view's own TreeNodeText to the presenter's Title.
            DataBindings.Add(BaseViewModel.GetPropertyName(() => TreeNodeText), bindingSource, BaseViewModel.GetPropertyName(() => presenter.Title));
            // The four byte-order labels take their text from the presenter, and the four swatches
            // below take their BackColor from it, so they redraw when the byte and register order
            // flags change.
            eldRegEldByteLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldRegEldByteLabel.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte1));
            eldRegJrByteLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldRegJrByteLabel.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte2));
            jrRegEldByteLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => jrRegEldByteLabel.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte3));
            jrRegJrByteLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => jrRegJrByteLabel.Text), bindingSource, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte4));
            eldRegEldLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldRegEldLabel.BackColor), bindingSource, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte1));
            eldRegJrLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldRegJrLabel.BackColor), bindingSource, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte2));
            jrRegEldLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => jrRegEldLabel.BackColor), bindingSource, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte3));
            jrRegJrLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => jrRegJrLabel.BackColor), bindingSource, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte4));

            // Bound to the same source, the error provider puts the warning icon beside bound
            // controls for errors the data source reports.
            var errorProvider = new System.Windows.Forms.ErrorProvider(this)
            {
                Icon = Resources.warning_2099,
                DataSource = bindingSource
            };
            // The buttons only ask the presenter to pick a variable; the chosen descriptor then
            // shows up through the bindings above.
            enablePButton.Click += (e, o) => presenter.SelectPollingVariable();
            statusButton.Click += (e, o) => presenter.SelectStatusVariable();
            // A second source over the variables presenter feeds the command-state bindings.
            // Creating it with components means it is disposed together with the view.
            BindingSource variablesBindingSource = new BindingSource(components) { _variablesPresenter };
            // The command must exist before the binding below first pushes a value into
            // RemoveButtonEnabled.
            _removeVariableCommand = _variablesView.CreateRemoveVariableCommand();
            DataBindings.Add(nameof(RemoveButtonEnabled), variablesBindingSource, nameof(_variablesView.RemoveVariableCommandEnabled), false, DataSourceUpdateMode.OnPropertyChanged);
            _renameVariablesCommand = _variablesView.CreateRenameVariablesCommand();
            DataBindings.Add(nameof(RenameButtonEnabled), variablesBindingSource, nameof(_variablesView.RemoveVariableCommandEnabled), false, DataSourceUpdateMode.OnPropertyChanged);

            // Toolbar order is add, replicate, remove, rename; replicate receives this view as its
            // argument.
            _variablesPanel.Toolbar.Commands.AddRange(new NCommand[]
            {
                _variablesView.CreateAddVariableCommand(),
                _variablesView.CreateReplicateVariableCommand(this), _removeVariableCommand, _renameVariablesCommand
            });
        }
        #endregion

        /// <summary>
        /// Disposing components also releases both BindingSources, since they were created inside
        /// that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer constructor was used, because only the
            // presenter constructor creates it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region  Designer generated code

        #region Ui elements

        /// <summary>
        /// Created in the presenter constructor before InitializeComponent and owns the binding
        /// sources.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private NUIPanel nuiPanel1;
        private NLineControl nLineControl1;
        private Label nameLabel;
        private NTextBox nameTextBox;
        private Label floatLabel;
        private NCheckBox eldRegCheckBox;
        private NCheckBox eldByteCheckBox;
        private Label commentLabel;
        private Label eldRegEldLabel;
        private Label jrRegEldLabel;
        private Label eldRegEldByteLabel;
        private Label eldRegJrByteLabel;
        private Label jrRegEldByteLabel;
        private Label jrRegJrByteLabel;
        private Label eldRegJrLabel;
        private Label jrRegJrLabel;
        private Label addressLabel;
        private NTextBox addressTextBox;
        private Label useGroupRequestsLabel;
        private NComboBox useGroupRequestsComboBox;
        private Label registersPerRequestCountLabel;
        private NTextBox registersPerRequestCountTextBox;
        private Label pollingLabel;
        private NTextBox pollingTextBox;
        private Label timeoutLabel;
        private NTextBox timeoutTextBox;
        private Label attemptsLabel;
        private NTextBox attemptsTextBox;
        private NTextBox commentTextBox;
        private NButton enablePButton;
        private Label enablePLabel;
        private NButton statusButton;
        private Label statusLabel;
        private NTextBox enablePVarTextBox;
        private NTextBox statusVarTextBox;
        private Label orderLabel;

        #endregion
        /// <summary>
        /// Creates every control and applies sizes, positions and text from the form's resources
        /// through ComponentResourceManager. Layout is suspended while panel1 is filled and resumed
        /// at the end, so the form lays out once.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Rs485MasterDeviceView));
            nuiPanel1 = new Nevron.UI.WinForm.Controls.NUIPanel();
            nLineControl1 = new Nevron.UI.WinForm.Controls.NLineControl();
            panel1 = new System.Windows.Forms.Panel();
            enablePVarTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            statusVarTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            enablePButton = new Nevron.UI.WinForm.Controls.NButton();
            enablePLabel = new System.Windows.Forms.Label();
            statusButton = new Nevron.UI.WinForm.Controls.NButton();
            statusLabel = new System.Windows.Forms.Label();
            nameLabel = new System.Windows.Forms.Label();
            nameTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            floatLabel = new System.Windows.Forms.Label();
            eldRegCheckBox = new Nevron.UI.WinForm.Controls.NCheckBox();
            eldByteCheckBox = new Nevron.UI.WinForm.Controls.NCheckBox();
            commentLabel = new System.Windows.Forms.Label();
            eldRegEldLabel = new System.Windows.Forms.Label();
            jrRegEldLabel = new System.Windows.Forms.Label();
            eldRegEldByteLabel = new System.Windows.Forms.Label();
            eldRegJrByteLabel = new System.Windows.Forms.Label();
            jrRegEldByteLabel = new System.Windows.Forms.Label();
            jrRegJrByteLabel = new System.Windows.Forms.Label();
            eldRegJrLabel = new System.Windows.Forms.Label();
            jrRegJrLabel = new System.Windows.Forms.Label();
            addressLabel = new System.Windows.Forms.Label();
            addressTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            useGroupRequestsLabel = new System.Windows.Forms.Label();
            useGroupRequestsComboBox = new Nevron.UI.WinForm.Controls.NComboBox();
            registersPerRequestCountLabel = new System.Windows.Forms.Label();
            registersPerRequestCountTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            pollingLabel = new System.Windows.Forms.Label();
            pollingTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            timeoutLabel = new System.Windows.Forms.Label();
            timeoutTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            attemptsLabel = new System.Windows.Forms.Label();
            attemptsTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            commentTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            orderLabel = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // nuiPanel1
            // 
            nuiPanel1.Border.Style = Nevron.UI.BorderStyle3D.None;
            resources.ApplyResources(nuiPanel1, "nuiPanel1");
            nuiPanel1.FillInfo.Color = System.Drawing.Color.White;
            nuiPanel1.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
            nuiPanel1.Name = "nuiPanel1";
            nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.Blue07;
            nuiPanel1.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // nLineControl1
            // 
            resources.ApplyResources(nLineControl1, "nLineControl1");
            nLineControl1.Name = "nLineControl1";
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(enablePVarTextBox);
            panel1.Controls.Add(statusVarTextBox);
            panel1.Controls.Add(enablePButton);
            panel1.Controls.Add(enablePLabel);
            panel1.Controls.Add(statusButton);
            panel1.Controls.Add(statusLabel);
            panel1.Controls.Add(nameLabel);
            panel1.Controls.Add(nameTextBox);
            panel1.Controls.Add(floatLabel);
            panel1.Controls.Add(eldRegCheckBox);
            panel1.Controls.Add(eldByteCheckBox);
            panel1.Controls.Add(commentLabel);
            panel1.Controls.Add(eldRegEldLabel);
            panel1.Controls.Add(jrRegEldLabel);
            panel1.Controls.Add(eldRegEldByteLabel);
            panel1.Controls.Add(eldRegJrByteLabel);
            panel1.Controls.Add(jrRegEldByteLabel);
            panel1.Controls.Add(jrRegJrByteLabel);
            panel1.Controls.Add(eldRegJrLabel);
            panel1.Controls.Add(jrRegJrLabel);
            panel1.Controls.Add(addressLabel);
            panel1.Controls.Add(addressTextBox);
            panel1.Controls.Add(useGroupRequestsLabel);
            panel1.Controls.Add(useGroupRequestsComboBox);
            panel1.Controls.Add(registersPerRequestCountLabel);
            panel1.Controls.Add(registersPerRequestCountTextBox);
            panel1.Controls.Add(pollingLabel);
            panel1.Controls.Add(pollingTextBox);
            panel1.Controls.Add(timeoutLabel);
            panel1.Controls.Add(timeoutTextBox);
            panel1.Controls.Add(attemptsLabel);
            panel1.Controls.Add(attemptsTextBox);
            panel1.Controls.Add(commentTextBox);
            panel1.Controls.Add(orderLabel);
            panel1.Name = "panel1";
            // 
            // enablePVarTextBox
            // 
            resources.ApplyResources(enablePVarTextBox, "enablePVarTextBox");
            enablePVarTextBox.Name = "enablePVarTextBox";
            enablePVarTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            enablePVarTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Blue07;
            enablePVarTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            enablePVarTextBox.ReadOnly = true;
            // 
            // statusVarTextBox
            // 
            resources.ApplyResources(statusVarTextBox, "statusVarTextBox");
            statusVarTextBox.Name = "statusVarTextBox";
            statusVarTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            statusVarTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Blue07;
            statusVarTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            statusVarTextBox.ReadOnly = true;
            // 
            // enablePButton
            // 
            resources.ApplyResources(enablePButton, "enablePButton");
            enablePButton.Name = "enablePButton";
            // 
            // enablePLabel
            // 
            resources.ApplyResources(enablePLabel, "enablePLabel");
            enablePLabel.Name = "enablePLabel";
            // 
            // statusButton
            // 
            resources.ApplyResources(statusButton, "statusButton");
            statusButton.Name = "statusButton";
            // 
            // statusLabel
            // 
            resources.ApplyResources(statusLabel, "statusLabel");
            statusLabel.Name = "statusLabel";
            // 
            // nameLabel
            // 
            resources.ApplyResources(nameLabel, "nameLabel");
            nameLabel.Name = "nameLabel";
            // 
            // nameTextBox
            // 
            resources.ApplyResources(nameTextBox, "nameTextBox");
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            nameTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Blue07;
            nameTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // floatLabel
            // 
            resources.ApplyResources(floatLabel, "floatLabel");
            floatLabel.Name = "floatLabel";
            // 
            // eldRegCheckBox
            // 
            resources.ApplyResources(eldRegCheckBox, "eldRegCheckBox");
            eldRegCheckBox.ButtonProperties.BorderOffset = 2;
            eldRegCheckBox.Name = "eldRegCheckBox";
            // 
            // eldByteCheckBox
            // 
            resources.ApplyResources(eldByteCheckBox, "eldByteCheckBox");
            eldByteCheckBox.ButtonProperties.BorderOffset = 2;
            eldByteCheckBox.Name = "eldByteCheckBox";
            // 
            // commentLabel
            // 
            resources.ApplyResources(commentLabel, "commentLabel");
            commentLabel.Name = "commentLabel";
            // 
            // eldRegEldLabel
            // 
            eldRegEldLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(eldRegEldLabel, "eldRegEldLabel");
            eldRegEldLabel.Name = "eldRegEldLabel";
            // 
            // jrRegEldLabel
            // 
            jrRegEldLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            resources.ApplyResources(jrRegEldLabel, "jrRegEldLabel");
            jrRegEldLabel.Name = "jrRegEldLabel";
            // 
            // eldRegEldByteLabel
            // 
            resources.ApplyResources(eldRegEldByteLabel, "eldRegEldByteLabel");
            eldRegEldByteLabel.Name = "eldRegEldByteLabel";
            // 
            // eldRegJrByteLabel
            // 
            resources.ApplyResources(eldRegJrByteLabel, "eldRegJrByteLabel");
            eldRegJrByteLabel.Name = "eldRegJrByteLabel";
            // 
            // jrRegEldByteLabel
            // 
            resources.ApplyResources(jrRegEldByteLabel, "jrRegEldByteLabel");
            jrRegEldByteLabel.Name = "jrRegEldByteLabel";
            // 
            // jrRegJrByteLabel
            // 
            resources.ApplyResources(jrRegJrByteLabel, "jrRegJrByteLabel");
            jrRegJrByteLabel.Name = "jrRegJrByteLabel";
            // 
            // eldRegJrLabel
            // 
            eldRegJrLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(eldRegJrLabel, "eldRegJrLabel");
            eldRegJrLabel.Name = "eldRegJrLabel";
            // 
            // jrRegJrLabel
            // 
            jrRegJrLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            resources.ApplyResources(jrRegJrLabel, "jrRegJrLabel");
            jrRegJrLabel.Name = "jrRegJrLabel";
            // 
            // addressLabel
            // 
            resources.ApplyResources(addressLabel, "addressLabel");
            addressLabel.Name = "addressLabel";
            // 
            // addressTextBox
            // 
            resources.ApplyResources(addressTextBox, "addressTextBox");
            addressTextBox.Name = "addressTextBox";
            addressTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            addressTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Blue07;
            addressTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // useGroupRequestsLabel
            // 
            resources.ApplyResources(useGroupRequestsLabel, "useGroupRequestsLabel");
            useGroupRequestsLabel.Name = "useGroupRequestsLabel";
            // 
            // useGroupRequestsComboBox
            // 
            resources.ApplyResources(useGroupRequestsComboBox, "useGroupRequestsComboBox");
            useGroupRequestsComboBox.Name = "useGroupRequestsComboBox";
            useGroupRequestsComboBox.ListProperties.ColumnOnLeft = false;
            useGroupRequestsComboBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            useGroupRequestsComboBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Blue07;
            useGroupRequestsComboBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // registersPerRequestCountLabel
            // 
            resources.ApplyResources(registersPerRequestCountLabel, "registersPerRequestCountLabel");
            registersPerRequestCountLabel.Name = "registersPerRequestCountLabel";
            // 
            // registersPerRequestCountTextBox
            // 
            resources.ApplyResources(registersPerRequestCountTextBox, "registersPerRequestCountTextBox");
            registersPerRequestCountTextBox.Name = "registersPerRequestCountTextBox";
            registersPerRequestCountTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            registersPerRequestCountTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Blue07;
            registersPerRequestCountTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // pollingLabel
            // 
            resources.ApplyResources(pollingLabel, "pollingLabel");
            pollingLabel.Name = "pollingLabel";
            // 
            // pollingTextBox
            // 
            resources.ApplyResources(pollingTextBox, "pollingTextBox");
            pollingTextBox.Name = "pollingTextBox";
            pollingTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            pollingTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Blue07;
            pollingTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // timeoutLabel
            // 
            resources.ApplyResources(timeoutLabel, "timeoutLabel");
            timeoutLabel.Name = "timeoutLabel";
            // 
            // timeoutTextBox
            // 
            resources.ApplyResources(timeoutTextBox, "timeoutTextBox");
            timeoutTextBox.Name = "timeoutTextBox";
            timeoutTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            timeoutTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Blue07;
            timeoutTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // attemptsLabel
            // 
            resources.ApplyResources(attemptsLabel, "attemptsLabel");
            attemptsLabel.Name = "attemptsLabel";
            // 
            // attemptsTextBox
            // 
            resources.ApplyResources(attemptsTextBox, "attemptsTextBox");
            attemptsTextBox.Name = "attemptsTextBox";
            attemptsTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            attemptsTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Blue07;
            attemptsTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // commentTextBox
            // 
            resources.ApplyResources(commentTextBox, "commentTextBox");
            commentTextBox.Name = "commentTextBox";
            commentTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            commentTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Blue07;
            commentTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
            // 
            // orderLabel
            // 
            resources.ApplyResources(orderLabel, "orderLabel");
            orderLabel.Name = "orderLabel";
            // 
            // Rs485MasterDeviceView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panel1);
            Controls.Add(nLineControl1);
            Controls.Add(nuiPanel1);
            Name = "Rs485MasterDeviceView";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
