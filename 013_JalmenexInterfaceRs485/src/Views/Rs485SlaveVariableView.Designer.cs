using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using MVP;
using Jalmenex.InterfaceRs485.Presenters;

namespace Jalmenex.InterfaceRs485.Views
{
    public sealed class Rs485SlaveVariableView : Rs485BaseVariableView
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public Rs485SlaveVariableView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Конструктор с параментрами
        /// </summary>
        /// <param name="presenter">Переменная подчиненного устройства</param>
        internal Rs485SlaveVariableView(Rs485VariablePresenter presenter)
            : base(presenter)
        {
            components = new Container();

            ErrorProvider errorProvider = new ErrorProvider(this) { BlinkStyle = ErrorBlinkStyle.NeverBlink };

            InitializeComponent();

            // 
            // binding type combobox
            // 
            FillTypeComboBox(typeCombobox, presenter.GetTypeVariableValues());

            // 
            // binding panel
            // 
            BindingSource sourcePanel = new BindingSource(components)
            {
                _presenter
            };

            this.nameTextBox.DataBindings.Add(nameof(nameTextBox.Text), sourcePanel, nameof(_presenter.NameVariable), true, DataSourceUpdateMode.OnPropertyChanged);
            this.commentTextBox.DataBindings.Add(nameof(commentTextBox.Text), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.Comment));
            this.typeCombobox.DataBindings.Add(nameof(typeCombobox.SelectedIndex), sourcePanel, nameof(_presenter.TypeVariableSelectedIndex), false, DataSourceUpdateMode.OnPropertyChanged);
            this.registerTexBox.DataBindings.Add(nameof(registerTexBox.Text), sourcePanel, nameof(_presenter.Register), true, DataSourceUpdateMode.OnPropertyChanged);
            this.bitTextBox.DataBindings.Add(nameof(bitTextBox.Text), sourcePanel, nameof(_presenter.Bit), true, DataSourceUpdateMode.OnPropertyChanged);
            this.bitTextBox.DataBindings.Add(nameof(bitTextBox.Visible), sourcePanel, BaseViewModel.GetPropertyName(() => _presenter.IsBitVisibled));
            this.bitLabel.DataBindings.Add(nameof(bitLabel.Visible), sourcePanel, BaseViewModel.GetPropertyName(() => _presenter.IsBitVisibled));

            // 
            // binding errorProvider
            // 
            _ = errorProvider.Icon = Resources.warning_2099;
            _ = errorProvider.DataSource = sourcePanel;
        }

        #region processing the destruction of the container
        /// <summary>
        /// Освобождает используемые ресурсы.
        /// </summary>
        /// <param name="disposing">
        /// Значение <see langword="true" />, если управляемый ресурс должен
        /// быть удален; иначе — <see langword="false" />.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion processing the destruction of the container

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Rs485SlaveVariableView));
            this.nameTextBox = new NTextBox();
            this.registerTexBox = new NTextBox();
            this.commentTextBox = new NTextBox();
            this.commentLabel = new Label();
            this.bitTextBox = new NTextBox();
            this.nameLabel = new Label();
            this.typeCombobox = new NComboBox();
            this.typeLabel = new Label();
            this.registerLabel = new Label();
            this.bitLabel = new Label();
            this.toolTip = new ToolTip(components);
            this.nuiPanel1 = new NUIPanel();
            this.nuiPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
            this.nameTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Horizontal;
            this.nameTextBox.Palette.Window = Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // registerTexBox
            // 
            this.registerTexBox.InputMode = TextBoxInputMode.Integer;
            resources.ApplyResources(this.registerTexBox, "registerTexBox");
            this.registerTexBox.Name = "registerTexBox";
            this.registerTexBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
            this.registerTexBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Horizontal;
            this.registerTexBox.Palette.Window = Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // commentTextBox
            // 
            resources.ApplyResources(this.commentTextBox, "commentTextBox");
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
            this.commentTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Horizontal;
            this.commentTextBox.Palette.Window = Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // commentLabel
            // 
            this.commentLabel.BackColor = Color.Transparent;
            resources.ApplyResources(this.commentLabel, "commentLabel");
            this.commentLabel.Name = "commentLabel";
            // 
            // bitTextBox
            // 
            this.bitTextBox.InputMode = TextBoxInputMode.Integer;
            resources.ApplyResources(this.bitTextBox, "bitTextBox");
            this.bitTextBox.Name = "bitTextBox";
            this.bitTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
            this.bitTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Horizontal;
            this.bitTextBox.Palette.Window = Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // nameLabel
            // 
            this.nameLabel.BackColor = Color.Transparent;
            resources.ApplyResources(this.nameLabel, "nameLabel");
            this.nameLabel.Name = "nameLabel";
            // 
            // typeCombobox
            // 
            this.typeCombobox.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.typeCombobox, "typeCombobox");
            this.typeCombobox.Name = "typeCombobox";
            this.typeCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
            this.typeCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.Horizontal;
            this.typeCombobox.Palette.Window = Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // typeLabel
            // 
            this.typeLabel.BackColor = Color.Transparent;
            resources.ApplyResources(this.typeLabel, "typeLabel");
            this.typeLabel.Name = "typeLabel";
            // 
            // registerLabel
            // 
            this.registerLabel.BackColor = Color.Transparent;
            resources.ApplyResources(this.registerLabel, "registerLabel");
            this.registerLabel.Name = "registerLabel";
            // 
            // bitLabel
            // 
            this.bitLabel.BackColor = Color.Transparent;
            resources.ApplyResources(this.bitLabel, "bitLabel");
            this.bitLabel.Name = "bitLabel";
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 100;
            this.toolTip.AutoPopDelay = 7000;
            this.toolTip.InitialDelay = 100;
            this.toolTip.ReshowDelay = 20;
            this.toolTip.ShowAlways = true;
            this.toolTip.ToolTipIcon = ToolTipIcon.Warning;
            // 
            // nuiPanel1
            // 
            this.nuiPanel1.Border.Style = Nevron.UI.BorderStyle3D.Raised1;
            this.nuiPanel1.Controls.Add(this.nameTextBox);
            this.nuiPanel1.Controls.Add(this.commentTextBox);
            this.nuiPanel1.Controls.Add(this.bitLabel);
            this.nuiPanel1.Controls.Add(this.commentLabel);
            this.nuiPanel1.Controls.Add(this.registerTexBox);
            this.nuiPanel1.Controls.Add(this.nameLabel);
            this.nuiPanel1.Controls.Add(this.typeCombobox);
            this.nuiPanel1.Controls.Add(this.bitTextBox);
            this.nuiPanel1.Controls.Add(this.registerLabel);
            this.nuiPanel1.Controls.Add(this.typeLabel);
            resources.ApplyResources(this.nuiPanel1, "nuiPanel1");
            this.nuiPanel1.FillInfo.Draw = false;
            this.nuiPanel1.Name = "nuiPanel1";
            this.nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
            this.nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.Horizontal;
            this.nuiPanel1.Palette.Window = Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // Rs485SlaveVariableView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(nuiPanel1);
            Name = "Rs485SlaveVariableView";
            nuiPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion Designer generated code

        #region Controls
        private Nevron.UI.WinForm.Controls.NTextBox nameTextBox;
        private Nevron.UI.WinForm.Controls.NTextBox registerTexBox;
        private Nevron.UI.WinForm.Controls.NTextBox commentTextBox;
        private System.Windows.Forms.Label commentLabel;
        private Nevron.UI.WinForm.Controls.NTextBox bitTextBox;
        private System.Windows.Forms.Label nameLabel;
        private Nevron.UI.WinForm.Controls.NComboBox typeCombobox;
        private System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.Label registerLabel;
        private System.Windows.Forms.Label bitLabel;
        private ToolTip toolTip;
        private NUIPanel nuiPanel1;
        #endregion Controls
    }
}
