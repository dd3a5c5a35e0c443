/*
 * Provides the editing panel for an M24D16 device module: a name field, eight filter-time fields,
 * a toolbar and a header label that the host places. A string array mirrors the eight fields by
 * zero-based index. When a field passes validation, its text is copied into the array and
 * FilterTimeChanged reports the index. Name edits raise ModuleNameChanged instead. To go the other
 * way, a caller writes into FilterTimes and then calls UpdateValues.
 */
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jalmenex.DeviceModules.Views
{
	public class M24D16View : UserControl, IDeviceModuleView
	{
		private readonly NRichTextLabel _topControl;

		private readonly NToolbar _toolBar;

		private readonly string[] _filterTimes;

		private IContainer components;

		private NUIManagerController nuiManagerController1;

		private NLineControl nLineControl1;

		private NUIPanel nuiPanel1;

		private Panel panel1;

		private NTextBox input1Text;

		private NTextBox nameTextBox;

		private Label input1Label;

		private Label nameLabel;

		private NGroupBox nGroupBox1;

		private Label input8Label;

		private NTextBox input8Text;

		private Label input7Label;

		private NTextBox input7Text;

		private Label input6Label;

		private NTextBox input6Text;

		private Label input5Label;

		private NTextBox input5Text;

		private Label input4Label;

		private NTextBox input4Text;

		private Label input3Label;

		private NTextBox input3Text;

		private Label input2Label;

		private NTextBox input2Text;

		public event EventHandler<EventArgs> ModuleNameChanged;

		public event EventHandler<ObjectEventArgs> FilterTimeChanged;

		public Control TopControl => _topControl;

		public NCommandCollection ToolBarCommands => _toolBar.Commands;

		public string ModuleName {
			get {
				return nameTextBox.Text;
			}
			set {
				nameTextBox.Text = value;
			}
		}

		/// <summary>
		/// Returns the live array rather than a copy, so a caller's writes change the view's state
		/// before UpdateValues displays them.
		/// </summary>
		public string[] FilterTimes => _filterTimes;

		public M24D16View()
		{
			InitializeComponent();
			_toolBar = new NToolbar {
				BackgroundType = BackgroundType.Shadow,
				HasGripper = false
			};
			// The array is filled only after InitializeComponent, so it starts in step with the
			// fields; index i holds the text of input i+1.
			_filterTimes = new string[8] {
				input1Text.Text,
				input2Text.Text,
				input3Text.Text,
				input4Text.Text,
				input5Text.Text,
				input6Text.Text,
				input7Text.Text,
				input8Text.Text
			};
			nuiPanel1.Controls.Add(_toolBar);
			_topControl = new NRichTextLabel {
				Height = (int)(Height * 0.2)
			};
			_topControl.ShadowInfo.Draw = false;
			_topControl.Item.ContentAlign = ContentAlignment.TopLeft;
			_topControl.Item.Padding = new NPadding(5);
			_topControl.FillInfo.FillStyle = FillStyle.Solid;
			_topControl.FillInfo.Color = nuiManagerController1.Palette.Control;
			_topControl.StrokeInfo.Draw = false;
			AttachToEvents();
			// The label is given out through TopControl and is not one of this control's children,
			// so it is disposed here explicitly.
			base.Disposed += delegate {
				_topControl.Dispose();
			};
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.nuiManagerController1 = new Nevron.UI.WinForm.Controls.NUIManagerController();
			this.nuiPanel1 = new Nevron.UI.WinForm.Controls.NUIPanel();
			this.nLineControl1 = new Nevron.UI.WinForm.Controls.NLineControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.nGroupBox1 = new Nevron.UI.WinForm.Controls.NGroupBox();
			this.input8Label = new System.Windows.Forms.Label();
			this.input8Text = new Nevron.UI.WinForm.Controls.NTextBox();
			this.input7Label = new System.Windows.Forms.Label();
			this.input7Text = new Nevron.UI.WinForm.Controls.NTextBox();
			this.input6Label = new System.Windows.Forms.Label();
			this.input6Text = new Nevron.UI.WinForm.Controls.NTextBox();
			this.input5Label = new System.Windows.Forms.Label();
			this.input5Text = new Nevron.UI.WinForm.Controls.NTextBox();
			this.input4Label = new System.Windows.Forms.Label();
			this.input4Text = new Nevron.UI.WinForm.Controls.NTextBox();
			this.input3Label = new System.Windows.Forms.Label();
			this.input3Text = new Nevron.UI.WinForm.Controls.NTextBox();
			this.input2Label = new System.Windows.Forms.Label();
			this.input2Text = new Nevron.UI.WinForm.Controls.NTextBox();
			this.input1Label = new System.Windows.Forms.Label();
			this.input1Text = new Nevron.UI.WinForm.Controls.NTextBox();
			this.nameTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nuiManagerController1)).BeginInit();
			this.panel1.SuspendLayout();
			this.nGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// nuiManagerController1
			this.nuiManagerController1.MenuOptions.DefaultFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.nuiManagerController1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.nuiManagerController1.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.nuiManagerController1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.nuiManagerController1.PredefinedFrame = Nevron.UI.WinForm.Controls.PredefinedFrame.None;
			this.nuiManagerController1.TopLevelControl = this;
			// nuiPanel1
			this.nuiPanel1.Border.Style = Nevron.UI.BorderStyle3D.Sunken;
			this.nuiPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.nuiPanel1.Location = new System.Drawing.Point(0, 0);
			this.nuiPanel1.Name = "nuiPanel1";
			this.nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.nuiPanel1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.nuiPanel1.Size = new System.Drawing.Size(576, 26);
			this.nuiPanel1.TabIndex = 26;
			this.nuiPanel1.Text = "nuiPanel1";
			// nLineControl1
			this.nLineControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.nLineControl1.Location = new System.Drawing.Point(0, 26);
			this.nLineControl1.Name = "nLineControl1";
			this.nLineControl1.Size = new System.Drawing.Size(576, 2);
			this.nLineControl1.Text = "nLineControl1";
			// panel1
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.nGroupBox1);
			this.panel1.Controls.Add(this.nameTextBox);
			this.panel1.Controls.Add(this.nameLabel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 28);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(576, 251);
			this.panel1.TabIndex = 29;
			// nGroupBox1
			this.nGroupBox1.Controls.Add(this.input8Label);
			this.nGroupBox1.Controls.Add(this.input8Text);
			this.nGroupBox1.Controls.Add(this.input7Label);
			this.nGroupBox1.Controls.Add(this.input7Text);
			this.nGroupBox1.Controls.Add(this.input6Label);
			this.nGroupBox1.Controls.Add(this.input6Text);
			this.nGroupBox1.Controls.Add(this.input5Label);
			this.nGroupBox1.Controls.Add(this.input5Text);
			this.nGroupBox1.Controls.Add(this.input4Label);
			this.nGroupBox1.Controls.Add(this.input4Text);
			this.nGroupBox1.Controls.Add(this.input3Label);
			this.nGroupBox1.Controls.Add(this.input3Text);
			this.nGroupBox1.Controls.Add(this.input2Label);
			this.nGroupBox1.Controls.Add(this.input2Text);
			this.nGroupBox1.Controls.Add(this.input1Label);
			this.nGroupBox1.Controls.Add(this.input1Text);
			this.nGroupBox1.Location = new System.Drawing.Point(7, 44);
			this.nGroupBox1.Name = "nGroupBox1";
			this.nGroupBox1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.nGroupBox1.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.nGroupBox1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.nGroupBox1.Size = new System.Drawing.Size(352, 119);
			this.nGroupBox1.TabIndex = 26;
			this.nGroupBox1.TabStop = false;
			this.nGroupBox1.Text = "Время фильтрации, мс";
			// input8Label
			this.input8Label.Location = new System.Drawing.Point(184, 91);
			this.input8Label.Name = "input8Label";
			this.input8Label.Size = new System.Drawing.Size(56, 18);
			this.input8Label.TabIndex = 44;
			this.input8Label.Text = "Вход 8:";
			this.input8Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// input8Text
			this.input8Text.Location = new System.Drawing.Point(246, 91);
			this.input8Text.MaxLength = 3;
			this.input8Text.Name = "input8Text";
			this.input8Text.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.input8Text.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.input8Text.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.input8Text.Size = new System.Drawing.Size(100, 18);
			this.input8Text.TabIndex = 8;
			this.input8Text.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// input7Label
			this.input7Label.Location = new System.Drawing.Point(184, 67);
			this.input7Label.Name = "input7Label";
			this.input7Label.Size = new System.Drawing.Size(56, 18);
			this.input7Label.TabIndex = 41;
			this.input7Label.Text = "Вход 7:";
			this.input7Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// input7Text
			this.input7Text.Location = new System.Drawing.Point(246, 67);
			this.input7Text.MaxLength = 3;
			this.input7Text.Name = "input7Text";
			this.input7Text.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.input7Text.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.input7Text.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.input7Text.Size = new System.Drawing.Size(100, 18);
			this.input7Text.TabIndex = 7;
			this.input7Text.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// input6Label
			this.input6Label.Location = new System.Drawing.Point(184, 43);
			this.input6Label.Name = "input6Label";
			this.input6Label.Size = new System.Drawing.Size(56, 18);
			this.input6Label.TabIndex = 38;
			this.input6Label.Text = "Вход 6:";
			this.input6Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// input6Text
			this.input6Text.Location = new System.Drawing.Point(246, 43);
			this.input6Text.MaxLength = 3;
			this.input6Text.Name = "input6Text";
			this.input6Text.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.input6Text.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.input6Text.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.input6Text.Size = new System.Drawing.Size(100, 18);
			this.input6Text.TabIndex = 6;
			this.input6Text.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// input5Label
			this.input5Label.Location = new System.Drawing.Point(184, 19);
			this.input5Label.Name = "input5Label";
			this.input5Label.Size = new System.Drawing.Size(56, 18);
			this.input5Label.TabIndex = 35;
			this.input5Label.Text = "Вход 5:";
			this.input5Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// input5Text
			this.input5Text.Location = new System.Drawing.Point(246, 19);
			this.input5Text.MaxLength = 3;
			this.input5Text.Name = "input5Text";
			this.input5Text.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.input5Text.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.input5Text.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.input5Text.Size = new System.Drawing.Size(100, 18);
			this.input5Text.TabIndex = 5;
			this.input5Text.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// input4Label
			this.input4Label.Location = new System.Drawing.Point(16, 91);
			this.input4Label.Name = "input4Label";
			this.input4Label.Size = new System.Drawing.Size(56, 18);
			this.input4Label.TabIndex = 32;
			this.input4Label.Text = "Вход 4:";
			this.input4Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// input4Text
			this.input4Text.Location = new System.Drawing.Point(78, 91);
			this.input4Text.MaxLength = 3;
			this.input4Text.Name = "input4Text";
			this.input4Text.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.input4Text.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.input4Text.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.input4Text.Size = new System.Drawing.Size(100, 18);
			this.input4Text.TabIndex = 4;
			this.input4Text.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// input3Label
			this.input3Label.Location = new System.Drawing.Point(16, 67);
			this.input3Label.Name = "input3Label";
			this.input3Label.Size = new System.Drawing.Size(56, 18);
			this.input3Label.TabIndex = 29;
			this.input3Label.Text = "Вход 3:";
			this.input3Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// input3Text
			this.input3Text.Location = new System.Drawing.Point(78, 67);
			this.input3Text.MaxLength = 3;
			this.input3Text.Name = "input3Text";
			this.input3Text.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.input3Text.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.input3Text.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.input3Text.Size = new System.Drawing.Size(100, 18);
			this.input3Text.TabIndex = 3;
			this.input3Text.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// input2Label
			this.input2Label.Location = new System.Drawing.Point(16, 43);
			this.input2Label.Name = "input2Label";
			this.input2Label.Size = new System.Drawing.Size(56, 18);
			this.input2Label.TabIndex = 26;
			this.input2Label.Text = "Вход 2:";
			this.input2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// input2Text
			this.input2Text.Location = new System.Drawing.Point(78, 43);
			this.input2Text.MaxLength = 3;
			this.input2Text.Name = "input2Text";
			this.input2Text.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.input2Text.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.input2Text.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.input2Text.Size = new System.Drawing.Size(100, 18);
			this.input2Text.TabIndex = 2;
			this.input2Text.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// input1Label
			this.input1Label.Location = new System.Drawing.Point(16, 19);
			this.input1Label.Name = "input1Label";
			this.input1Label.Size = new System.Drawing.Size(56, 18);
			this.input1Label.TabIndex = 21;
			this.input1Label.Text = "Вход 1:";
			this.input1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// input1Text
			this.input1Text.Location = new System.Drawing.Point(78, 19);
			this.input1Text.MaxLength = 3;
			this.input1Text.Name = "input1Text";
			this.input1Text.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.input1Text.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.input1Text.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.input1Text.Size = new System.Drawing.Size(100, 18);
			this.input1Text.TabIndex = 1;
			this.input1Text.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// nameTextBox
			this.nameTextBox.Location = new System.Drawing.Point(80, 15);
			this.nameTextBox.MaxLength = 32;
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Blue;
			this.nameTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Corporate;
			this.nameTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.nameTextBox.Size = new System.Drawing.Size(100, 18);
			this.nameTextBox.TabIndex = 0;
			this.nameTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// nameLabel
			this.nameLabel.Location = new System.Drawing.Point(9, 14);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(65, 18);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "Название:";
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// M24D16View
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.nLineControl1);
			this.Controls.Add(this.nuiPanel1);
			this.Name = "M24D16View";
			this.Size = new System.Drawing.Size(576, 279);
			((System.ComponentModel.ISupportInitialize)(this.nuiManagerController1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.nGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		internal void UpdateValues()
		{
			input1Text.Text = _filterTimes[0];
			input2Text.Text = _filterTimes[1];
			input3Text.Text = _filterTimes[2];
			input4Text.Text = _filterTimes[3];
			input5Text.Text = _filterTimes[4];
			input6Text.Text = _filterTimes[5];
			input7Text.Text = _filterTimes[6];
			input8Text.Text = _filterTimes[7];
		}

		private void AttachToEvents()
		{
			// Validated fires when focus leaves a box that passed validation, so changes are
			// reported once per committed field; the event args are null.
			nameTextBox.Validated += delegate {
				this.ModuleNameChanged?.Invoke(this, null);
			};
			input1Text.Validated += delegate(object sender, EventArgs args) {
				OnFilterTimeChanged(0, sender);
			};
			input2Text.Validated += delegate(object sender, EventArgs args) {
				OnFilterTimeChanged(1, sender);
			};
			input3Text.Validated += delegate(object sender, EventArgs args) {
				OnFilterTimeChanged(2, sender);
			};
			input4Text.Validated += delegate(object sender, EventArgs args) {
				OnFilterTimeChanged(3, sender);
			};
			input5Text.Validated += delegate(object sender, EventArgs args) {
				OnFilterTimeChanged(4, sender);
			};
			input6Text.Validated += delegate(object sender, EventArgs args) {
				OnFilterTimeChanged(5, sender);
			};
			input7Text.Validated += delegate(object sender, EventArgs args) {
				OnFilterTimeChanged(6, sender);
			};
			input8Text.Validated += delegate(object sender, EventArgs args) {
				OnFilterTimeChanged(7, sender);
			};
		}

		private void OnFilterTimeChanged(int inputIdx, object textBox)
		{
			// The cast assumes the sender is one of the eight NTextBox fields wired in
			// AttachToEvents. For example, input3Text is stored in slot 2 and reported as index 2.
			_filterTimes[inputIdx] = ((NTextBox)textBox).Text;
			this.FilterTimeChanged?.Invoke(this, new ObjectEventArgs(inputIdx));
		}
	}
}
