using System;
using System.Windows.Forms;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ProgrammedRelay
{
	/// <summary>
	/// Панель действий THEN: в строке действие, тип и контакт назначения, два параметра времени в мс.
	/// </summary>
	public class LogicPanelTHEN : LogicPanel
	{
		const string NameAction = "Action";
		const string NameType = "Type";
		const string NameContact = "Contact";
		const string NameParameter = "Parameter";

		public LogicPanelTHEN(Logic logic, LogicForm form): base(logic)
		{
			// The first row gets no delete button.
			AddRow(null, false);
		}

		/// <summary>
		/// Adds a row after firstControl, or the first row when firstControl is null.
		/// </summary>
		internal override void AddRow(Control firstControl, Boolean isDeleteButton)
		{
			int position = -1;
			flowPanel.SuspendLayout();
			BeginAddRow(firstControl, ref position);

			ComboBox action = new ComboBox();
			action.Name = NameAction;
			action.DropDownStyle = ComboBoxStyle.DropDownList;
			action.Items.AddRange(TypeBlock.strActionBlock);
			action.SelectedIndex = 0;
			action.Width = 250;
			AddControl(action, ref position);

			// Only outputs and variables can be set.
			ComboBox type = new ComboBox();
			type.Name = NameType;
			type.DropDownStyle = ComboBoxStyle.DropDownList;
			// Only entries 1 and 2 of strContactBlock are offered. Combo index k stands for
			// storageContactBlock[k + 1], both in Build and in LoadNetwork.
			type.Items.Add(TypeBlock.strContactBlock[1]);
			type.Items.Add(TypeBlock.strContactBlock[2]);
			AddControl(type, ref position);

			DynamicComboBox contact = new DynamicComboBox(Program.MainForm.bindingOutput);
			contact.Name = NameContact;
			contact.SelectedIndexChanged += OnSelectedVariable;
			contact.Disposed += OnDisposedVariable;
			AddControl(contact, ref position);
			// Attached before the index is set, so setting index 0 raises it once for the new row;
			// the contact box is already in the row by then.
			type.SelectedIndexChanged += OnSelectedContact;
			type.SelectedIndex = 0;

			// Exactly two parameters per row. Row i uses parameters 2i and 2i+1, so row 2 reads
			// parameters 4 and 5.
			for (int i = 0; i < 2; i++) {
				NumericUpDown parameter = new NumericUpDown();
				parameter.Name = NameParameter;
				// With this maximum and the default minimum of 0, the (int) cast in Build cannot
				// overflow.
				parameter.Maximum = Int32.MaxValue;
				parameter.Width = 80;
				AddControl(parameter, ref position);
			}

			EndAddRow(ref position, isDeleteButton);
			flowPanel.ResumeLayout();
			base.AddRow(firstControl, isDeleteButton);
		}

		void OnSelectedVariable(Object sender, EventArgs e)
		{
			Logic.listOutput[sender] = ((ComboBox)sender).SelectedItem;
			// Index is treated as one-based: the binding-source row is Index - 1.
			Program.MainForm.bindingSource.ResetItem(Logic.Index - 1);
		}

		void OnDisposedVariable(Object sender, EventArgs e)
		{
			// Drops the entry of a disposed box, so listOutput keeps only boxes of existing rows.
			Logic.listOutput.Remove(sender);
		}

		/// <summary>
		/// Adds an action per row with both time parameters.
		/// </summary>
		internal void Build(Network network)
		{
			// The arrays are matched by row index. This holds only while every row adds one
			// Action, one Type, one Contact and two Parameter controls in that order.
			Control[] actions = flowPanel.Controls.Find(NameAction, true);
			Control[] types = flowPanel.Controls.Find(NameType, true);
			DynamicComboBox[] contacts = GetComboBoxes(NameContact);
			Control[] parameters = flowPanel.Controls.Find(NameParameter, true);
			for (int i = 0; i < contacts.Length; i++) {
				network.AddAction(TypeBlock.storageContactBlock[((ComboBox)types[i]).SelectedIndex + 1],
					contacts[i].SelectedIndex, (ActionType)((ComboBox)actions[i]).SelectedIndex,
					new int[] { (int)((NumericUpDown)parameters[2 * i]).Value, (int)((NumericUpDown)parameters[2 * i + 1]).Value });
			}
		}

		/// <summary>
		/// Replaces the rows with one row per action.
		/// </summary>
		internal void LoadNetwork(Network network)
		{
			Close();
			Logic.listOutput.Clear();
			// One row is made even for a network with no actions. The loop adds Count - 1 more, so
			// 3 actions give 1 + 2 rows.
			AddRow(null, false);
			for (int i = 1; i < network.Actions.Count; i++)
				AddRow();

			Control[] actions = flowPanel.Controls.Find(NameAction, true);
			Control[] types = flowPanel.Controls.Find(NameType, true);
			DynamicComboBox[] contacts = GetComboBoxes(NameContact);
			Control[] parameters = flowPanel.Controls.Find(NameParameter, true);
			for (int i = 0; i < network.Actions.Count; i++) {
				Action action = network.Actions[i];
				((ComboBox)actions[i]).SelectedIndex = (int)action.ActionType;
				((ComboBox)types[i]).SelectedIndex = Array.IndexOf(TypeBlock.storageContactBlock, action.Destination.StorageType) - 1;
				contacts[i].SelectedIndex = action.Destination.Index;
				for (int j = 0; j < action.Parameters.Length; j++)
					((NumericUpDown)parameters[2 * i + j]).Value = action.Parameters[j];
			}
		}
	}
}
