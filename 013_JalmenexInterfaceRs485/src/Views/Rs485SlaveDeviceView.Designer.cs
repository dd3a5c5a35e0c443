using Jalmenex.ExternalInterfaces.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using Nevron.Presentation.View;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using MVP;

namespace Jalmenex.InterfaceRs485.Views
{
    public sealed class Rs485SlaveDeviceView : Rs485BaseDeviceView
    {
        #region Поля

        private readonly NCommand _removeVariableCommand;
        private System.ComponentModel.IContainer components;
        #endregion Поля

        #region Свойства

        /// <summary>
        /// Свойство "Состояние доступности кнопки удалить переменную устройства"
        /// </summary>
        [Bindable(BindableSupport.Yes, BindingDirection.OneWay)]
        public bool RemoveButtonEnabled
        {
            get => _removeVariableCommand.Enabled;
            set => _removeVariableCommand.Enabled = value;
        }
        #endregion Свойства

        #region Конструкторы

        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public Rs485SlaveDeviceView()
		{
            InitializeComponent();
		}

		/// <summary>
		/// Конструктор с параментрами
		/// </summary>
		/// <param name="presenter">Устройство ведомое</param>
		internal Rs485SlaveDeviceView(Presenters.Rs485DevicePresenter presenter)
			: base(presenter, new Rs485SlaveVariableView(presenter.CreateVariablePresenter(Presenters.VariableViewModel.Empty)))
		{
			components = new Container();

			InitializeComponent();

			this.nuiPanel1.Controls.Add(_toolBar);

			// 
			// binding panel
			// 
			BindingSource sourcePanel = new BindingSource(components)
			{
				presenter
			};

			this.nameTextBox.DataBindings.Add(nameof(nameTextBox.Text), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.NameDevice), true);
			this.eldByteCheckBox.DataBindings.Add(nameof(eldByteCheckBox.Checked), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.IsElderByteForward), false, DataSourceUpdateMode.OnPropertyChanged);
			this.eldRegCheckBox.DataBindings.Add(nameof(eldRegCheckBox.Checked), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.IsElderRegForward), false, DataSourceUpdateMode.OnPropertyChanged);
			this.addressTextBox.DataBindings.Add(nameof(addressTextBox.Text), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.Address), true);
			this.commentTextBox.DataBindings.Add(nameof(commentTextBox.Text), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.Comment));
			this.DataBindings.Add(nameof(TreeNodeText), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.Title));
			this.eldRegEldByteLabel.DataBindings.Add(nameof(eldRegEldByteLabel.Text), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte1));
			this.eldRegJrByteLabel.DataBindings.Add(nameof(eldRegJrByteLabel.Text), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte2));
			this.jrRegEldByteLabel.DataBindings.Add(nameof(jrRegEldByteLabel.Text), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte3));
			this.jrRegJrByteLabel.DataBindings.Add(nameof(jrRegJrByteLabel.Text), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte4));
			this.eldRegEldLabel.DataBindings.Add(nameof(eldRegEldLabel.BackColor), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte1));
			this.eldRegJrLabel.DataBindings.Add(nameof(eldRegJrLabel.BackColor), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte2));
			this.jrRegEldLabel.DataBindings.Add(nameof(jrRegEldLabel.BackColor), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte3));
			this.jrRegJrLabel.DataBindings.Add(nameof(jrRegJrLabel.BackColor), sourcePanel, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte4));

			// 
			// binding errorProvider
			// 
			ErrorProvider errorProvider = new ErrorProvider(this) { Icon = Resources.warning_2099, DataSource = sourcePanel };

			// 
			// binding tab
			// 
			BindingSource sourceTab = new BindingSource(components)
			{
				_variablesPresenter
			};

			// 
			// Commands
			// 
			_removeVariableCommand = _variablesView.CreateRemoveVariableCommand();

			this.DataBindings.Add(nameof(RemoveButtonEnabled), sourceTab, "RemoveVariableCommandEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
			_variablesPanel.Toolbar.Commands.AddRange(new NCommand[] {
				_variablesView.CreateAddVariableCommand(),
				_variablesView.CreateReplicateVariableCommand(this),
				_removeVariableCommand
			});
		}
		#endregion Конструкторы

		#region processing the destruction of the container
		/// <summary>
		/// Освободить ресурсы, занятые контейнером
		/// </summary>
		/// <param name="disposing">True - освободить; False - не освобождать</param>
		protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion processing the destruction of the container

        #region Designer generated code

        private void InitializeComponent()
        {
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rs485SlaveDeviceView));
			this.nameLabel = new Label();
			this.nameTextBox = new NTextBox();
			this.floatLabel = new Label();
			this.eldRegCheckBox = new NCheckBox();
			this.eldByteCheckBox = new NCheckBox();
			this.commentLabel = new Label();
			this.eldRegEldLabel = new Label();
			this.jrRegEldLabel = new Label();
			this.eldRegEldByteLabel = new Label();
			this.eldRegJrByteLabel = new Label();
			this.jrRegEldByteLabel = new Label();
			this.jrRegJrByteLabel = new Label();
			this.eldRegJrLabel = new Label();
			this.jrRegJrLabel = new Label();
			this.addressTextBox = new NTextBox();
			this.addressLabel = new Label();
			this.panel1 = new Panel();
			this.commentTextBox = new NTextBox();
			this.nLineControl1 = new NLineControl();
			this.nuiPanel1 = new NUIPanel();
			this.orderLabel = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();

            // 
            // nameLabel
            // 
            resources.ApplyResources(this.nameLabel, "nameLabel");
			this.nameLabel.Name = "nameLabel";

            // 
            // nameTextBox
            // 
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
			this.nameTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Horizontal;
			this.nameTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));

            // 
            // floatLabel
            // 
            resources.ApplyResources(this.floatLabel, "floatLabel");
			this.floatLabel.Name = "floatLabel";

            // 
            // eldRegCheckBox
            // 
            resources.ApplyResources(this.eldRegCheckBox, "eldRegCheckBox");
			this.eldRegCheckBox.ButtonProperties.BorderOffset = 2;
			this.eldRegCheckBox.Name = "eldRegCheckBox";
	
            // 
            // eldByteCheckBox
            // 
            resources.ApplyResources(this.eldByteCheckBox, "eldByteCheckBox");
			this.eldByteCheckBox.ButtonProperties.BorderOffset = 2;
			this.eldByteCheckBox.Name = "eldByteCheckBox";

            // 
            // commentLabel
            // 
            resources.ApplyResources(this.commentLabel, "commentLabel");
			this.commentLabel.Name = "commentLabel";

            // 
            // eldRegEldLabel
            // 
            this.eldRegEldLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.eldRegEldLabel, "eldRegEldLabel");
			this.eldRegEldLabel.Name = "eldRegEldLabel";

            // 
            // jrRegEldLabel
            // 
            this.jrRegEldLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            resources.ApplyResources(this.jrRegEldLabel, "jrRegEldLabel");
			this.jrRegEldLabel.Name = "jrRegEldLabel";

            // 
            // eldRegEldByteLabel
            // 
            resources.ApplyResources(this.eldRegEldByteLabel, "eldRegEldByteLabel");
			this.eldRegEldByteLabel.Name = "eldRegEldByteLabel";

            // 
            // eldRegJrByteLabel
            // 
            resources.ApplyResources(this.eldRegJrByteLabel, "eldRegJrByteLabel");
			this.eldRegJrByteLabel.Name = "eldRegJrByteLabel";

            // 
            // jrRegEldByteLabel
            // 
            resources.ApplyResources(this.jrRegEldByteLabel, "jrRegEldByteLabel");
			this.jrRegEldByteLabel.Name = "jrRegEldByteLabel";

            // 
            // jrRegJrByteLabel
            // 
            resources.ApplyResources(this.jrRegJrByteLabel, "jrRegJrByteLabel");
			this.jrRegJrByteLabel.Name = "jrRegJrByteLabel";

            // 
            // eldRegJrLabel
            // 
            this.eldRegJrLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.eldRegJrLabel, "eldRegJrLabel");
			this.eldRegJrLabel.Name = "eldRegJrLabel";

            // 
            // jrRegJrLabel
            // 
            this.jrRegJrLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            resources.ApplyResources(this.jrRegJrLabel, "jrRegJrLabel");
			this.jrRegJrLabel.Name = "jrRegJrLabel";

            // 
            // addressTextBox
            // 
            resources.ApplyResources(this.addressTextBox, "addressTextBox");
			this.addressTextBox.Name = "addressTextBox";
			this.addressTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
			this.addressTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Horizontal;
			this.addressTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));

            // 
            // addressLabel
            // 
            resources.ApplyResources(this.addressLabel, "addressLabel");
			this.addressLabel.Name = "addressLabel";

            // 
            // orderLabel
            // 
            resources.ApplyResources(this.orderLabel, "orderLabel");
			this.orderLabel.Name = "orderLabel";

            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.nameLabel);
			this.panel1.Controls.Add(this.nameTextBox);
			this.panel1.Controls.Add(this.floatLabel);
			this.panel1.Controls.Add(this.eldRegCheckBox);
			this.panel1.Controls.Add(this.eldByteCheckBox);
			this.panel1.Controls.Add(this.commentLabel);
			this.panel1.Controls.Add(this.eldRegEldLabel);
			this.panel1.Controls.Add(this.jrRegEldLabel);
			this.panel1.Controls.Add(this.eldRegEldByteLabel);
			this.panel1.Controls.Add(this.eldRegJrByteLabel);
			this.panel1.Controls.Add(this.jrRegEldByteLabel);
			this.panel1.Controls.Add(this.jrRegJrByteLabel);
			this.panel1.Controls.Add(this.eldRegJrLabel);
			this.panel1.Controls.Add(this.jrRegJrLabel);
			this.panel1.Controls.Add(this.addressTextBox);
			this.panel1.Controls.Add(this.addressLabel);
			this.panel1.Controls.Add(this.commentTextBox);
			this.panel1.Controls.Add(this.orderLabel);
			this.panel1.Name = "panel1";

            // 
            // commentTextBox
            // 
            resources.ApplyResources(this.commentTextBox, "commentTextBox");
			this.commentTextBox.Name = "commentTextBox";
			this.commentTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
			this.commentTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Horizontal;
			this.commentTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));

            // 
            // nLineControl1
            // 
            resources.ApplyResources(this.nLineControl1, "nLineControl1");
			this.nLineControl1.Name = "nLineControl1";

            // 
            // nuiPanel1
            // 
            this.nuiPanel1.Border.Style = Nevron.UI.BorderStyle3D.Raised1;
            resources.ApplyResources(this.nuiPanel1, "nuiPanel1");
			this.nuiPanel1.Name = "nuiPanel1";
			this.nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Custom;
			this.nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.Horizontal;
			this.nuiPanel1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));

            // 
            // Rs485SlaveDeviceView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.nLineControl1);
			this.Controls.Add(this.nuiPanel1);
			this.Name = "Rs485SlaveDeviceView";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
        #endregion Designer generated code

        #region Controls
        private System.Windows.Forms.Label nameLabel;
        private Nevron.UI.WinForm.Controls.NTextBox nameTextBox;
        private System.Windows.Forms.Label floatLabel;
        private Nevron.UI.WinForm.Controls.NCheckBox eldRegCheckBox;
        private Nevron.UI.WinForm.Controls.NCheckBox eldByteCheckBox;
        private System.Windows.Forms.Label commentLabel;
        private System.Windows.Forms.Label eldRegEldLabel;
        private System.Windows.Forms.Label jrRegEldLabel;
        private System.Windows.Forms.Label eldRegEldByteLabel;
        private System.Windows.Forms.Label eldRegJrByteLabel;
        private System.Windows.Forms.Label jrRegEldByteLabel;
        private System.Windows.Forms.Label jrRegJrByteLabel;
        private System.Windows.Forms.Label eldRegJrLabel;
        private System.Windows.Forms.Label jrRegJrLabel;
        private Nevron.UI.WinForm.Controls.NTextBox addressTextBox;
        private System.Windows.Forms.Label addressLabel;
        private System.Windows.Forms.Panel panel1;
        private Nevron.UI.WinForm.Controls.NTextBox commentTextBox;
        private Nevron.UI.WinForm.Controls.NLineControl nLineControl1;
        private Nevron.UI.WinForm.Controls.NUIPanel nuiPanel1;
        private System.Windows.Forms.Label orderLabel;
        #endregion Controls
    }
}
