/*
 * Shows a list of editable rows in a flow layout. Each row is a run of controls that ends in a
 * plus button, sometimes followed by a minus button, and the row's last control carries the flow
 * break. GetLineCount, GetLineFromControl and UpdatePanel all find rows and where they end through
 * the plus buttons. Clicking plus runs AddRow and clicking minus runs DeleteRow; BeginAddRow,
 * AddControl and EndAddRow place a row's controls by moving one shared position forward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalmenex.ProgrammedRelay.Properties;

namespace Jalmenex.ProgrammedRelay
{
	public class LogicPanel : UserControl
	{
		private IContainer components;

		internal FlowLayoutPanel flowPanel;

		protected Panel panel1;

		/// <summary>
		/// The logic-operation control that UpdatePanel has hidden, kept so it can be shown again
		/// when another line becomes the last one.
		/// </summary>
		Control lastControl;

		Logic logic;

		public LogicPanel()
		{
			InitializeComponent();
		}

		public LogicPanel(Logic logic): this()
		{
			this.logic = logic;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.flowPanel = new FlowLayoutPanel();
			this.panel1 = new Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// flowPanel
			// 
			this.flowPanel.AutoSize = true;
			this.flowPanel.BackColor = SystemColors.ControlLightLight;
			this.flowPanel.Dock = DockStyle.Fill;
			this.flowPanel.Location = new Point(0, 0);
			this.flowPanel.Name = "flowPanel";
			this.flowPanel.Padding = new Padding(1);
			this.flowPanel.Size = new Size(398, 107);
			this.flowPanel.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.Controls.Add(this.flowPanel);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(398, 107);
			this.panel1.TabIndex = 1;
			// 
			// LogicPanel
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.panel1);
			this.DoubleBuffered = true;
			this.Name = "LogicPanel";
			this.Size = new Size(398, 107);
			this.Load += new System.EventHandler(this.OnLoad);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		protected Control LastControl {
			get {
				return lastControl;
			}
			set {
				lastControl = value;
			}
		}

		internal Logic Logic {
			get {
				return logic;
			}
		}

		private void OnLoad(object sender, EventArgs e)
		{
			FlowLayoutPanel outer = this.Parent as FlowLayoutPanel;
			if (outer != null) {
				// Makes the inner panel as wide as the parent flow panel, less the parent's left
				// and right margins and two more pixels. For example, a width of 400 with margins
				// of 3 gives 392.
				panel1.MinimumSize = new Size(outer.Size.Width - outer.Margin.Horizontal - 2, 0);
				// Setting the minimum and maximum to the same size fixes the width, while a height
				// of 0 leaves the height free.
				panel1.MaximumSize = panel1.MinimumSize;
				// Caps the flow panel at the panel's width so controls wrap instead of widening
				// it, with no limit on height.
				flowPanel.MaximumSize = new Size(panel1.Size.Width, Int32.MaxValue);
			}
		}

		protected void UpdatePanel()
		{
			// Hide the logic operation element of the last line
			Control[] controls = flowPanel.Controls.Find(Resources.StringLogicOperation, true);
			if (controls.Length > 0) {
				// Takes the last match in the order Find returns it, and hides it only when it
				// sits on the final line.
				Control control = controls[controls.Length - 1];
				if (GetLineFromControl(control) == GetLineCount() - 1) {
					if (LastControl != control) {
						// Shows the control that was hidden before, so only one operation control
						// is ever hidden.
						if (LastControl != null)
							LastControl.Visible = true;
						LastControl = control;
						control.Visible = false;
					}
				}
			}
		}
		
		internal void OnSelectedContact(Object sender, EventArgs e)
		{
			Form1 form = Program.MainForm;
			if (form == null) {
				return;
			}
			// Takes the control after the sender in tab order as the combo box to fill.
			DynamicComboBox comboBox = flowPanel.GetNextControl((Control)sender, true) as DynamicComboBox;
			if (comboBox == null) {
				return;
			}
			flowPanel.SuspendLayout();
			string selected = ((ComboBox)sender).SelectedItem.ToString();
			// The first three contact types pick the input, output or variable binding. Any other
			// selection leaves the combo box as it was.
			if (selected == TypeBlock.strContactBlock[0].ToString()) {
				comboBox.SetSource(form.bindingInput);
				if (comboBox.Items.Count > 0)
					comboBox.SelectedIndex = 0;
			} else if (selected == TypeBlock.strContactBlock[1].ToString()) {
				comboBox.SetSource(form.bindingOutput);
				if (comboBox.Items.Count > 0)
					comboBox.SelectedIndex = 0;
			} else if (selected == TypeBlock.strContactBlock[2].ToString()) {
				comboBox.SetSource(form.bindingVariable);
				if (comboBox.Items.Count > 0)
					comboBox.SelectedIndex = 0;
			}
			flowPanel.ResumeLayout();
		}

		/// <summary>
		/// The base version only refreshes the panel.
		/// </summary>
		internal virtual void AddRow(Control firstControl, Boolean isDeleteButton)
		{
			UpdatePanel();
		}

		internal void AddRow()
		{
			// Add row starting from the last line
			Control[] buttons = flowPanel.Controls.Find(Resources.StringPlus, true);
			int count = buttons.Length;
			if (count > 0) {
				// Adds the new row after the plus button that ends the last line.
				AddRow(buttons[count - 1], true);
			}
		}

		// position returns the position in flowPanel.Controls collection
		protected void BeginAddRow(Control firstControl, ref int position)
		{
			position = flowPanel.Controls.IndexOf(firstControl);
			if (position == -1) {
				return;
			}
			// Each placement below increments position before using it.
			position = position + 1;

			// A plus button that ends its row has no minus after it, so a minus is added, and that
			// minus takes the break so the new row starts after it.
			if (flowPanel.GetFlowBreak(firstControl) && firstControl.Text == Resources.StringPlus) {
				flowPanel.SetFlowBreak(firstControl, false);
				Button button = AddButtonMinus();
				flowPanel.SetFlowBreak(button, true);
				flowPanel.Controls.SetChildIndex(button, ++position);
			}
		}

		// Adds a row's control at the next position in flowPanel.Controls
		protected void AddControl(Control control, ref int position)
		{
			flowPanel.Controls.Add(control);
			flowPanel.Controls.SetChildIndex(control, ++position);
		}

		// position returns the position in flowPanel.Controls collection
		protected void EndAddRow(ref int position, Boolean isDeleteButton)
		{
			Button button = AddButtonPlus();
			flowPanel.Controls.SetChildIndex(button, ++position);

			// If a minus is added, it becomes the row's last control and takes the flow break.
			if (isDeleteButton) {
				button = AddButtonMinus();
				flowPanel.Controls.SetChildIndex(button, ++position);
			}

			flowPanel.SetFlowBreak(button, true);
		}

		internal virtual void DeleteRow(Control firstControl)
		{
			int position = flowPanel.Controls.IndexOf(firstControl);
			if (position == -1) {
				return;
			}

			// The sender is the row's minus button, so the walk back from it collects the rest of
			// its row.
			ArrayList toDelete = new ArrayList();
			toDelete.Add(firstControl);

			for (int i = position - 1; i >= 0; --i) {
				Control item = flowPanel.Controls[i];
				// Walk back until the end of the previous row
				if (flowPanel.GetFlowBreak(item)) {
					break;
				} else {
					toDelete.Add(item);
				}
			}
			flowPanel.SuspendLayout();

			foreach (Control c in toDelete) {
				flowPanel.Controls.Remove(c);
				c.Dispose();
			}

			Form1 form = Program.MainForm;
			if (form != null) {
				// Logic.Index is treated as one-based when the binding source is refreshed.
				form.bindingSource.ResetItem(Logic.Index - 1);
			}

			Control[] plus = flowPanel.Controls.Find(Resources.StringPlus, true);
			// When only one row is left, its plus button takes the break back and the minus is
			// removed, so the last row can't be deleted.
			if (plus.Length == 1) {
				flowPanel.SetFlowBreak(plus[0], true);
				flowPanel.Controls.RemoveByKey(Resources.StringMinus);
			}
			UpdatePanel();
			flowPanel.ResumeLayout();
		}

		internal void OnDeleteRow(Object sender, EventArgs e)
		{
			DeleteRow((Control)sender);
		}

		void OnAddRow(Object sender, EventArgs e)
		{
			AddRow((Control)sender, true);
		}

		internal void Close()
		{
			flowPanel.SuspendLayout();
			flowPanel.Controls.Clear();
			flowPanel.ResumeLayout();
		}

		// return a new button with 'plus' sign
		protected Button AddButtonPlus()
		{
			Form1 form = Program.MainForm;
			Button button = new Button();
			// The name matches the text so that Find by name counts this button as the end of a
			// line.
			button.Name = Resources.StringPlus;
			button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			button.UseVisualStyleBackColor = true;
			button.AutoSize = true;
			button.Text = Resources.StringPlus;
			// A left margin of 20 separates the button from the row's content.
			button.Margin = new Padding(20, 3, 0, 3);
			button.Click += new System.EventHandler(OnAddRow);
			form.toolTip.SetToolTip(button, Resources.StringAdd);

			flowPanel.Controls.Add(button);
			return button;
		}

		// return a new button with 'minus' sign
		protected Button AddButtonMinus()
		{
			Form1 form = Program.MainForm;
			Button button = new Button();
			button.Name = Resources.StringMinus;
			button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			button.UseVisualStyleBackColor = true;
			button.AutoSize = true;
			button.Text = Resources.StringMinus;
			button.Click += new System.EventHandler(OnDeleteRow);
			form.toolTip.SetToolTip(button, Resources.StringDelete);

			flowPanel.Controls.Add(button);
			return button;
		}

		// Find a line from any Control in the line 
		protected int GetLineFromControl(Control control)
		{
			int position = flowPanel.Controls.IndexOf(control);
			if (position == -1) {
				return -1;
			}
			Control[] plusButtons = flowPanel.Controls.Find(Resources.StringPlus, true);
			if (plusButtons.Length == 0) {
				return -1;
			}
			for (int i = 0; i < plusButtons.Length; ++i) {
				int n = flowPanel.Controls.IndexOf(plusButtons[i]);
				if (n >= position) {
					return i;
				}
			}
			return -1;
		}

		// Return the number of lines 
		protected int GetLineCount()
		{
			Control[] plusButtons = flowPanel.Controls.Find(Resources.StringPlus, true);
			return plusButtons.Length;
		}

		// Return controls by the name
		protected DynamicComboBox[] GetComboBoxes(string name)
		{
			Control[] controls = flowPanel.Controls.Find(name, true);
			// Any match that is not a DynamicComboBox becomes null in the array.
			return Array.ConvertAll(controls, ControlToDynamicComboBox);
		}

		static DynamicComboBox ControlToDynamicComboBox(Control control)
		{
			return control as DynamicComboBox;
		}
	}
}
