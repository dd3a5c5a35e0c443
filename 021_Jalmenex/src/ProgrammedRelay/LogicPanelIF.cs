using System;
using System.Windows.Forms;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammedRelay.Properties;

namespace Jalmenex.ProgrammedRelay
{
	/// <summary>
	/// Панель условий IF: в строке инверсия, тип контакта, контакт и операция со следующей строкой.
	/// </summary>
	public class LogicPanelIF : LogicPanel
	{
		const string NameInverse = "Inverse";
		const string NameType = "Type";
		const string NameContact = "Contact";

		public LogicPanelIF(Logic logic, LogicForm form): base(logic)
		{
			// The panel always starts with one row, and that row has no delete button.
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

			CheckBox inverse = new CheckBox();
			inverse.Name = NameInverse;
			inverse.Text = "НЕ";
			inverse.AutoSize = true;
			AddControl(inverse, ref position);

			ComboBox type = new ComboBox();
			type.Name = NameType;
			type.DropDownStyle = ComboBoxStyle.DropDownList;
			type.Items.AddRange(TypeBlock.strContactBlock);
			AddControl(type, ref position);

			// Contacts list the main form's inputs F1-F15.
			DynamicComboBox contact = new DynamicComboBox(Program.MainForm.bindingInput);
			contact.Name = NameContact;
			contact.SelectedIndexChanged += OnSelectedVariable;
			contact.Disposed += OnDisposedVariable;
			AddControl(contact, ref position);
			// The handler is attached before SelectedIndex is set to 0, so the first type
			// selection raises OnSelectedContact too.
			type.SelectedIndexChanged += OnSelectedContact;
			type.SelectedIndex = 0;

			ComboBox operation = new ComboBox();
			operation.Name = Resources.StringLogicOperation;
			operation.DropDownStyle = ComboBoxStyle.DropDownList;
			operation.Items.AddRange(TypeBlock.strOperationBlock);
			operation.SelectedIndex = 0;
			AddControl(operation, ref position);

			EndAddRow(ref position, isDeleteButton);
			flowPanel.ResumeLayout();
			base.AddRow(firstControl, isDeleteButton);
		}

		void OnSelectedVariable(Object sender, EventArgs e)
		{
			// Keyed by the combo box itself, one entry per contact row. The entry is removed when
			// the combo is disposed.
			Logic.listInput[sender] = ((ComboBox)sender).SelectedItem;
			// Index is 1-based, so the row in the chain list is Index - 1.
			Program.MainForm.bindingSource.ResetItem(Logic.Index - 1);
		}

		void OnDisposedVariable(Object sender, EventArgs e)
		{
			Logic.listInput.Remove(sender);
		}

		/// <summary>
		/// Adds a condition per row; the last row has no operation with a next row.
		/// </summary>
		internal void Build(Network network)
		{
			// Find returns controls in panel order, so the i-th item of each array belongs to row
			// i. Every row must hold all four controls.
			Control[] inverses = flowPanel.Controls.Find(NameInverse, true);
			Control[] types = flowPanel.Controls.Find(NameType, true);
			DynamicComboBox[] contacts = GetComboBoxes(NameContact);
			Control[] operations = flowPanel.Controls.Find(Resources.StringLogicOperation, true);
			for (int i = 0; i < contacts.Length; i++) {
				// The last row's operation is ignored and becomes None. Other rows cast the
				// operation index to ConnectionType, so the item order in the list must match the
				// enum.
				ConnectionType connection = i == contacts.Length - 1 ? ConnectionType.None : (ConnectionType)((ComboBox)operations[i]).SelectedIndex;
				// The type index selects from storageContactBlock, so it must stay parallel to
				// strContactBlock.
				network.AddCondition(TypeBlock.storageContactBlock[((ComboBox)types[i]).SelectedIndex],
					contacts[i].SelectedIndex, ((CheckBox)inverses[i]).Checked, connection);
			}
		}

		/// <summary>
		/// Replaces the rows with one row per condition.
		/// </summary>
		internal void LoadNetwork(Network network)
		{
			// Clears the rows and the contact map before rebuilding. Because the loop starts at 1,
			// an empty network still gets one empty row.
			Close();
			Logic.listInput.Clear();
			LastControl = null;
			AddRow(null, false);
			for (int i = 1; i < network.Conditions.Count; i++)
				AddRow();

			Control[] inverses = flowPanel.Controls.Find(NameInverse, true);
			Control[] types = flowPanel.Controls.Find(NameType, true);
			DynamicComboBox[] contacts = GetComboBoxes(NameContact);
			Control[] operations = flowPanel.Controls.Find(Resources.StringLogicOperation, true);
			for (int i = 0; i < network.Conditions.Count; i++) {
				Condition condition = network.Conditions[i];
				((CheckBox)inverses[i]).Checked = condition.Inverse;
				((ComboBox)types[i]).SelectedIndex = Array.IndexOf(TypeBlock.storageContactBlock, condition.Source.StorageType);
				contacts[i].SelectedIndex = condition.Source.Index;
				// The last condition has no operation, so its combo keeps the first item.
				if (condition.ConnectionType != ConnectionType.None)
					((ComboBox)operations[i]).SelectedIndex = (int)condition.ConnectionType;
			}
		}
	}
}
