/*
 * Dialog that collects a base name, start number, quantity and step for replicating an RS-485
 * variable, read back through its properties.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.InterfaceRs485.Views
{
	public sealed class ReplicateForm : Form
	{
		private IContainer components;
		private NButton okButton;
		private NButton cancelButton;
		private NGroupBox paramsGroupBox;
		private NTextBox variableNameTextBox;
		private Label variableNameLabel;
		private Label stepLabel;
		private Label qtyLabel;
		private Label startNumLabel;
		private Panel panel1;
		private NumericUpDown numericUpDown1;
		private NumericUpDown numericUpDown3;
		private NumericUpDown numericUpDown2;

		public string BaseVariableName => variableNameTextBox.Text;
		/// <summary>
		/// numericUpDown1 holds the start number, numericUpDown2 the quantity and numericUpDown3
		/// the step, and each starts at 1 with a minimum of 1.
		/// </summary>
		public uint StartNumber => (uint)numericUpDown1.Value;
		public uint Quantity => (uint)numericUpDown2.Value;
		public uint Step => (uint)numericUpDown3.Value;

		public ReplicateForm()
		{
			InitializeComponent();
			BackColor = NSkinManager.Instance.Skin.Palette.Control;
		}

		public ReplicateForm(IRs485VariableInfo copiedVariableInfo)
			: this()
		{
			variableNameTextBox.Text = copiedVariableInfo.Name;
			var quantityRegisters = copiedVariableInfo.GetRegisterCount();
			// The step can't be smaller than the copied variable's register count. For a
			// two-register variable, raising the minimum to 2 also lifts the value from 1 to 2.
			numericUpDown3.Minimum = quantityRegisters;
		}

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
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplicateForm));
			this.okButton = new Nevron.UI.WinForm.Controls.NButton();
			this.cancelButton = new Nevron.UI.WinForm.Controls.NButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.paramsGroupBox = new Nevron.UI.WinForm.Controls.NGroupBox();
			this.variableNameTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
			this.variableNameLabel = new System.Windows.Forms.Label();
			this.stepLabel = new System.Windows.Forms.Label();
			this.qtyLabel = new System.Windows.Forms.Label();
			this.startNumLabel = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
			this.panel1.SuspendLayout();
			this.paramsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
			this.SuspendLayout();
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = false;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = false;
			this.panel1.Controls.Add(this.cancelButton);
			this.panel1.Controls.Add(this.okButton);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.paramsGroupBox.Controls.Add(this.numericUpDown3);
			this.paramsGroupBox.Controls.Add(this.numericUpDown2);
			this.paramsGroupBox.Controls.Add(this.numericUpDown1);
			this.paramsGroupBox.Controls.Add(this.variableNameTextBox);
			this.paramsGroupBox.Controls.Add(this.variableNameLabel);
			this.paramsGroupBox.Controls.Add(this.stepLabel);
			this.paramsGroupBox.Controls.Add(this.qtyLabel);
			this.paramsGroupBox.Controls.Add(this.startNumLabel);
			resources.ApplyResources(this.paramsGroupBox, "paramsGroupBox");
			this.paramsGroupBox.Name = "paramsGroupBox";
			this.paramsGroupBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Brown;
			this.paramsGroupBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office2016;
			this.paramsGroupBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.paramsGroupBox.Style = Nevron.UI.WinForm.Controls.GroupBoxStyle.Default;
			this.paramsGroupBox.TabStop = false;
			resources.ApplyResources(this.variableNameTextBox, "variableNameTextBox");
			this.variableNameTextBox.Name = "variableNameTextBox";
			this.variableNameTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Brown;
			this.variableNameTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office2016;
			this.variableNameTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			resources.ApplyResources(this.variableNameLabel, "variableNameLabel");
			this.variableNameLabel.Name = "variableNameLabel";
			resources.ApplyResources(this.stepLabel, "stepLabel");
			this.stepLabel.Name = "stepLabel";
			resources.ApplyResources(this.qtyLabel, "qtyLabel");
			this.qtyLabel.Name = "qtyLabel";
			resources.ApplyResources(this.startNumLabel, "startNumLabel");
			this.startNumLabel.Name = "startNumLabel";
			resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
			this.numericUpDown1.Minimum = new decimal(new int[] {
																1,
																0,
																0,
																0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Value = new decimal(new int[] {
																1,
																0,
																0,
																0});
			resources.ApplyResources(this.numericUpDown2, "numericUpDown2");
			this.numericUpDown2.Minimum = new decimal(new int[] {
																1,
																0,
																0,
																0});
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Value = new decimal(new int[] {
																1,
																0,
																0,
																0});
			resources.ApplyResources(this.numericUpDown3, "numericUpDown3");
			this.numericUpDown3.Minimum = new decimal(new int[] {
																1,
																0,
																0,
																0});
			this.numericUpDown3.Name = "numericUpDown3";
			this.numericUpDown3.Value = new decimal(new int[] {
																1,
																0,
																0,
																0});
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.paramsGroupBox);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReplicateForm";
			this.ShowInTaskbar = false;
			this.panel1.ResumeLayout(false);
			this.paramsGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
