/*
 * A WinForms control for editing one RS-485 interface: its slot, mode, protocol, speed, stop bits,
 * parity, data bits, timeout and comment. Typed properties read and write the combo boxes and text
 * boxes, and each enum getter returns a fixed default when nothing is selected. Combo selection
 * changes and text box validation are passed on as events that carry no data. Setting Mode or
 * Parity also rebuilds a dependent list: mode decides which protocols are offered and whether the
 * timeout can be edited, and parity decides whether two stop bits are offered. The constructor
 * fills the enum lists, wires the events and disables mode, parity and data bits when the device
 * description does not support a Modbus master.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485;
using Jalmenex.ProgrammableRelay;
using static Jalmenex.ProgrammableRelay.ModbusDefinitions;

namespace InterfaceRs485.Views
{
	public sealed partial class Interface485View : UserControl
	{
		/// <summary>
		/// Created in the constructor and returned by TopControl. This class never adds it to its
		/// own Controls, so the Disposed handler disposes it explicitly.
		/// </summary>
		private readonly NRichTextLabel _topControl;
		/// <summary>
		/// Added to nuiPanel1. Callers fill it through ToolBarCommands.
		/// </summary>
		private readonly NToolbar _toolBar;

		/// <summary>
		/// Every event is raised with this view as sender and null arguments, so listeners must
		/// read the new value back from the properties.
		/// </summary>
		public event EventHandler<EventArgs> SlotNumberChanged;
		public event EventHandler<EventArgs> ModeChanged;
		public event EventHandler<EventArgs> ProtocolChanged;
		public event EventHandler<EventArgs> SpeedChanged;
		public event EventHandler<EventArgs> StopBitsCountChanged;
		public event EventHandler<EventArgs> ParityChanged;
		public event EventHandler<EventArgs> DataBitsChanged;
		public event EventHandler<EventArgs> TimeOutChanged;
		public event EventHandler<EventArgs> CommentChanged;

		public Control TopControl
		{
			get { return _topControl; }
		}

		public NCommandCollection ToolBarCommands
		{
			get { return _toolBar.Commands; }
		}

		public int SlotNumber
		{
			// A zero-based index into items numbered from 1, so index 0 shows slot 1.
			get { return slotNumCombobox.SelectedIndex; }
			set { slotNumCombobox.SelectedIndex = value; }
		}

		public bool CanEditSlotNumber
		{
			get { return slotNumCombobox.Enabled; }
			set { slotNumCombobox.Enabled = value; }
		}

		public Rs485Mode Mode
		{
			get
			{
				var item = modeCombobox.SelectedItem;
				if (item != null)
				{
					// The cast expects the items to be Rs485Mode values. With nothing selected the
					// getter reports Slave.
					return (Rs485Mode)item;
				}
				return Rs485Mode.Slave;
			}
			set
			{
				modeCombobox.SelectedItem = value;
				// This rebuilds the protocol list and resets it to its first entry, so a caller
				// setting both must set Mode before Protocol.
				ApplyModeVisualChanges(value);
			}
		}

		public Rs485Protocol Protocol
		{
			get
			{
				var item = protocolCombobox.SelectedItem;
				if (item != null)
				{
					return (Rs485Protocol)item;
				}
				return Rs485Protocol.ModbusRtu;
			}
			set { protocolCombobox.SelectedItem = value; }
		}

		public string InterfaceType
		{
			get { return typeNameLabel.Text; }
			set { typeNameLabel.Text = value; }
		}

		public Rs485Speed Speed
		{
			get
			{
				var item = speedCombobox.SelectedItem;
				if (item != null)
				{
					return (Rs485Speed)item;
				}
				return Rs485Speed.Sp9600;
			}
			set { speedCombobox.SelectedItem = value; }
		}

		public Rs485StopBitsCount StopBitsCount
		{
			get
			{
				var item = stopBitsCombobox.SelectedItem;
				if (item != null)
				{
					return (Rs485StopBitsCount)item;
				}
				return Rs485StopBitsCount.Bits_1;
			}
			set { stopBitsCombobox.SelectedItem = value; }
		}

		public Rs485Parity Parity
		{
			get
			{
				var item = parityCombobox.SelectedItem;
				if (item != null)
				{
					return (Rs485Parity)item;
				}
				return Rs485Parity.No;
			}
			set
			{
				parityCombobox.SelectedItem = value;
				// This rebuilds the stop-bit list and forces its first entry unless parity is No,
				// so StopBitsCount must be set after Parity to take effect.
				ApplyParityVisualChanges(value);
			}
		}

		public Rs485DataBits DataBits
		{
			get
			{
				var item = dataBitsCombobox.SelectedItem;
				if (item != null)
				{
					return (Rs485DataBits)item;
				}
				return Rs485DataBits.Bits_8;
			}
			set { dataBitsCombobox.SelectedItem = value; }
		}

		/// <summary>
		/// Kept as raw text; the designer puts the box in number input mode.
		/// </summary>
		public string TimeOut
		{
			get { return timeoutTextBox.Text; }
			set { timeoutTextBox.Text = value; }
		}

		public string Comment
		{
			get { return commentTextBox.Text; }
			// Calling ToString on a null value throws NullReferenceException.
			set { commentTextBox.Text = value.ToString(CultureInfo.InvariantCulture); }
		}

		public Interface485View(DeviceDescription deviceDescription)
		{
			InitializeComponent();
			// Replaces the designer text with the resource string.
			typeNameLabel.Text = Jalmenex.InterfaceRs485.Properties.Resources.InterfaceType;

			_toolBar = new NToolbar
			{
				BackgroundType = BackgroundType.Transparent,
				HasGripper = false
			};
			nuiPanel1.Controls.Add(_toolBar);

			_topControl = new NRichTextLabel
			{
				Height = (int)(Height * 0.2)
			};
			_topControl.ShadowInfo.Draw = false;
			_topControl.Item.ContentAlign = ContentAlignment.TopLeft;
			_topControl.Item.Padding = new NPadding(5);
			_topControl.FillInfo.FillStyle = FillStyle.SolidFill;
			_topControl.FillInfo.Color = NSkinManager.Instance.Skin.Palette.Control;
			_topControl.StrokeInfo.Draw = false;

			ExtensionNevronMethods.FillComboBox<Rs485Mode>(modeCombobox);
			ExtensionNevronMethods.FillComboBox<Rs485Speed>(speedCombobox);
			ExtensionNevronMethods.FillComboBox<Rs485StopBitsCount>(stopBitsCombobox);
			ExtensionNevronMethods.FillComboBox<Rs485Parity>(parityCombobox);
			ExtensionNevronMethods.FillComboBox<Rs485DataBits>(dataBitsCombobox);

			AttachToEvents();

			// Disposes the label that was never added to this control's Controls.
			Disposed += (sender, args) => _topControl.Dispose();

			// deviceDescription is dereferenced here, so it must not be null.
			bool masterSupported = deviceDescription.MasterModbus.IsSupported();
			// Each chained assignment enables or disables a label together with its box.
			modeLabel.Enabled = modeCombobox.Enabled = masterSupported;
			parityLabel.Enabled = parityCombobox.Enabled = masterSupported;
			dataBitsLabel.Enabled = dataBitsCombobox.Enabled = masterSupported;
		}

		/// <summary>
		/// Fills the list with 1..slotCount: slotCount 3 with selectedIndex 2 shows 1, 2, 3 with
		/// "3" selected. A slotCount of 0 leaves the list empty.
		/// </summary>
		public void ApplySlotSettings(int slotCount, int selectedIndex)
		{
			var items = slotNumCombobox.Items;
			if (items.Count > 0)
			{
				slotNumCombobox.Items.Clear();
			}
			for (int i = 0; i < slotCount; i++)
			{
				items.Add(i + 1);
			}
			// The handler is detached while selecting, so this programmatic change raises no
			// SlotNumberChanged.
			slotNumCombobox.SelectedIndexChanged -= OnslotNumComboboxSelectedIndexChanged;
			slotNumCombobox.SelectedIndex = selectedIndex;
			slotNumCombobox.SelectedIndexChanged += OnslotNumComboboxSelectedIndexChanged;
		}

		private void AttachToEvents()
		{
			slotNumCombobox.SelectedIndexChanged += OnslotNumComboboxSelectedIndexChanged;
			modeCombobox.SelectedIndexChanged += (o, args) => ModeChanged?.Invoke(this, null);
			speedCombobox.SelectedIndexChanged += (o, args) => SpeedChanged?.Invoke(this, null);
			stopBitsCombobox.SelectedIndexChanged += (o, args) => StopBitsCountChanged?.Invoke(this, null);
			parityCombobox.SelectedIndexChanged += (o, args) => ParityChanged?.Invoke(this, null);
			dataBitsCombobox.SelectedIndexChanged += (o, args) => DataBitsChanged?.Invoke(this, null);
			// Text boxes report on Validated, after focus leaves and validation passes, not on
			// each keystroke.
			timeoutTextBox.Validated += (o, args) => TimeOutChanged?.Invoke(this, null);
			commentTextBox.Validated += (o, args) => CommentChanged?.Invoke(this, null);
			protocolCombobox.SelectedIndexChanged += (sender, args) => ProtocolChanged?.Invoke(this, null);
		}

		private void OnslotNumComboboxSelectedIndexChanged(object sender, EventArgs e)
		{
			SlotNumberChanged?.Invoke(this, null);
		}

		private void ApplyModeVisualChanges(Rs485Mode mode)
		{
			// Any mode other than Master is treated like Slave.
			bool isMaster = mode == Rs485Mode.Master;
			timeoutLabel.Enabled = timeoutTextBox.Enabled = unitsLabel.Enabled = isMaster;

			// The constructor never fills this list, so it stays empty, and Protocol reports
			// ModbusRtu, until the Mode setter first runs.
			protocolCombobox.Items.Clear();
			ExtensionNevronMethods.FillComboBox<Rs485Protocol>(protocolCombobox);
			if (isMaster)
			{
				protocolCombobox.Items.Remove(Rs485Protocol.Auto);
			}
			else
			{
				// A slave keeps only the protocols left after removing both Modbus variants, and
				// the box is then locked.
				protocolCombobox.Items.Remove(Rs485Protocol.ModbusRtu);
				protocolCombobox.Items.Remove(Rs485Protocol.ModbusAscii);
			}
			protocolCombobox.SelectedIndex = 0;
			protocolCombobox.Enabled = isMaster;
		}

		/// <summary>
		/// Rebuilds the stop-bit list from the parity choice. Any parity other than No drops the
		/// two-stop-bit option, forces the first entry and locks the box. With No the full list
		/// returns and the previous selection is put back.
		/// </summary>
		private void ApplyParityVisualChanges(Rs485Parity parity)
		{
			int selectedIndex = stopBitsCombobox.SelectedIndex;
			stopBitsCombobox.Items.Clear();
			ExtensionNevronMethods.FillComboBox<Rs485StopBitsCount>(stopBitsCombobox);
			if (parity != Rs485Parity.No)
			{
				stopBitsCombobox.Items.Remove(Rs485StopBitsCount.Bits_2);
				stopBitsCombobox.SelectedIndex = 0;
				stopBitsCombobox.Enabled = false;
				return;
			}
			// The saved index is whatever was selected before this call. After a non-No parity
			// forced index 0, going back to No keeps 0 rather than the earlier choice.
			stopBitsCombobox.SelectedIndex = selectedIndex;
			stopBitsCombobox.Enabled = true;
		}
	}
}
