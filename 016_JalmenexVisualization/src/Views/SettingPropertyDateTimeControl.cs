/*
 * A WinForms user control edits a PropertyDateTime held by a BindingEditBasePresenter. It either
 * binds the property to a variable or sets a constant date and time, and it chooses whether the
 * date or the time is displayed and in which format. The internal constructor ties the radio
 * buttons, variable box and button to the presenter's binding flags, fills the combo boxes from
 * the static lists and loads the pickers from the current value. When focus leaves the control,
 * the Leave handler writes the picked values and display choice back into that same
 * PropertyDateTime object.
 */
using Nevron.Diagram;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Presenters;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Jalmenex.Visualization.Views
{
	public partial class SettingPropertyDateTimeControl : UserControl
	{
		/// <summary>
		/// Index 0 stands for time display and index 1 for date display; the constructor and the
		/// Leave handler both rely on this order.
		/// </summary>
		static readonly string[] _displayParams =
		{
			Visualization.Properties.Resources.String60,
			Visualization.Properties.Resources.String61
		};

		static readonly string[] _dateFormats = { "ddd dd.MM.yy" };

		static readonly string[] _timeFormats = { "HH:mm:ss" };

		readonly BindingEditBasePresenter<object> _presenter;
		IWindowsFormsEditorService _editorService;
		readonly Func<IVariableDescriptor, bool> _filterVariables;

		IContainer components;
		NRadioButton radioButtonConstant;
		NRadioButton radioButtonVariable;
		NTextBox textBoxVariable;
		NButton buttonVariable;
		DateTimePicker datePicker;
		NDateTimePicker timePicker;
		NComboBox comboboxDateFormat;
		NGroupBox groupBoxDisplayParams;
		NComboBox comboboxTimeFormat;
		Label labelTime;
		Label labelDate;
		Label labelDisplayParam;
		NComboBox comboBoxDisplayParam;

		public SettingPropertyDateTimeControl()
		{
			InitializeComponent();
		}

		internal SettingPropertyDateTimeControl(
			BindingEditBasePresenter<object> presenter,
			IWindowsFormsEditorService editorService,
			Func<IVariableDescriptor, bool> filterVariables)
			: this()
		{
			// InitializeComponent never assigns components, so it is created here; Dispose then
			// frees the BindingSource registered in it.
			components = new Container();
			_presenter = presenter;
			_editorService = editorService;
			_filterVariables = filterVariables;

			// The presenter is the single item of the source, so each binding below reads and
			// writes its properties.
			var bindingSource = new BindingSource(components) { presenter };

			// OnPropertyChanged pushes a radio change to the presenter at once instead of waiting
			// for validation.
			radioButtonVariable.DataBindings.Add(
				"Checked", bindingSource, nameof(presenter.IsBindingToVariable), true,
				DataSourceUpdateMode.OnPropertyChanged);

			radioButtonConstant.DataBindings.Add(
				"Checked", bindingSource, nameof(presenter.IsBindingToConstant), true,
				DataSourceUpdateMode.OnPropertyChanged);

			textBoxVariable.DataBindings.Add("Enabled", bindingSource, nameof(presenter.IsBindingToVariable));

			buttonVariable.DataBindings.Add("Enabled", bindingSource, nameof(presenter.IsBindingToVariable));

			for(int i = 0; i < _displayParams.Length; i++)
			{
				comboBoxDisplayParam.Items.Add(_displayParams[i]);
			}

			for(int i = 0; i < _timeFormats.Length; i++)
			{
				comboboxTimeFormat.Items.Add(_timeFormats[i]);
			}

			for(int i = 0; i < _dateFormats.Length; i++)
			{
				comboboxDateFormat.Items.Add(_dateFormats[i]);
			}

			var dateTime = (PropertyDateTime)_presenter.PropertyValue;
			// Rebuilding from parts drops sub-second ticks, so 12:30:45.678 loads as 12:30:45.
			DateTime newDateTime = new(
				dateTime.DateTime.Year, dateTime.DateTime.Month, dateTime.DateTime.Day,
				dateTime.DateTime.Hour, dateTime.DateTime.Minute, dateTime.DateTime.Second);

			timePicker.Value = datePicker.Value = newDateTime;
			// A stored DisplayDate of true selects the date entry at index 1.
			comboBoxDisplayParam.SelectedIndex = dateTime.DisplayDate ? 1 : 0;
			// Each format list holds one entry, so index 0 is its only choice.
			comboboxTimeFormat.SelectedIndex = comboboxDateFormat.SelectedIndex = 0;

			var propertyValue = presenter.PropertyValue;
			if(presenter.IsBindingToVariable)
			{
				// The text box is filled only in variable mode, with an empty text when the value
				// is null.
				textBoxVariable.Text = (propertyValue == null) ? string.Empty : propertyValue.ToString();
			}
		}

		void SettingPropertyDateTimeControl_Leave(object sender, EventArgs e)
		{
			var dateTime = (PropertyDateTime)_presenter.PropertyValue;

			if(radioButtonConstant.Checked)
			{
				// The date part comes from datePicker and the time part from timePicker; both
				// fields below get the same instant, Value as ticks.
				DateTime newDateTime = new(
					datePicker.Value.Year, datePicker.Value.Month, datePicker.Value.Day,
					timePicker.Value.Hour, timePicker.Value.Minute, timePicker.Value.Second);
				dateTime.DateTime = newDateTime;
				dateTime.Value = newDateTime.Ticks;
			}

			// Display settings are written in both modes: index 0 stores the time format with
			// DisplayDate false, any other index the date format with DisplayDate true.
			int index = comboBoxDisplayParam.SelectedIndex;
			dateTime.DisplayFormat = index == 0 ? comboboxTimeFormat.Text : comboboxDateFormat.Text;
			dateTime.DisplayDate = index != 0;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			ComponentResourceManager resources =
				new ComponentResourceManager(typeof(SettingPropertyDateTimeControl));
			radioButtonConstant = new NRadioButton();
			radioButtonVariable = new NRadioButton();
			textBoxVariable = new NTextBox();
			buttonVariable = new NButton();
			datePicker = new DateTimePicker();
			timePicker = new NDateTimePicker();
			comboboxDateFormat = new NComboBox();
			groupBoxDisplayParams = new NGroupBox();
			labelDate = new Label();
			labelTime = new Label();
			comboboxTimeFormat = new NComboBox();
			labelDisplayParam = new Label();
			comboBoxDisplayParam = new NComboBox();
			groupBoxDisplayParams.SuspendLayout();
			SuspendLayout();

			radioButtonConstant.ButtonProperties.BorderOffset = 2;
			resources.ApplyResources(radioButtonConstant, "radioButtonConstant");
			radioButtonConstant.Name = "radioButtonConstant";

			resources.ApplyResources(radioButtonVariable, "radioButtonVariable");
			radioButtonVariable.ButtonProperties.BorderOffset = 2;
			radioButtonVariable.Name = "radioButtonVariable";

			resources.ApplyResources(textBoxVariable, "textBoxVariable");
			textBoxVariable.Name = "textBoxVariable";
			textBoxVariable.Palette.BaseScheme = (ColorScheme)29;
			textBoxVariable.Palette.BlendStyle = (BlendStyle)2;
			textBoxVariable.Palette.Window = Color.FromArgb(245, 245, 245);
			textBoxVariable.ReadOnly = true;

			resources.ApplyResources(buttonVariable, "buttonVariable");
			buttonVariable.Name = "buttonVariable";
			buttonVariable.Click += buttonVariable_Click;

			datePicker.Format = DateTimePickerFormat.Custom;
			resources.ApplyResources(datePicker, "datePicker");
			datePicker.Name = "datePicker";

			timePicker.BackColor = Color.FromArgb(245, 245, 245);
			timePicker.CalendarForeColor = Color.FromArgb(0, 0, 0);
			timePicker.CalendarMonthBackground = Color.FromArgb(235, 235, 235);
			timePicker.CalendarTitleBackColor = Color.FromArgb(76, 76, 76);
			timePicker.CalendarTitleForeColor = Color.FromArgb(242, 242, 242);
			timePicker.CalendarTrailingForeColor = Color.FromArgb(153, 153, 153);
			timePicker.Cursor = Cursors.Default;
			resources.ApplyResources(timePicker, "timePicker");
			timePicker.ForeColor = Color.FromArgb(0, 0, 0);
			timePicker.Format = DateTimePickerFormat.Custom;
			timePicker.Name = "timePicker";
			timePicker.Palette.BaseScheme = (ColorScheme)29;
			timePicker.Palette.BlendStyle = (BlendStyle)2;
			timePicker.Palette.Window = Color.FromArgb(245, 245, 245);
			timePicker.ShowUpDown = true;
			// 
			// comboboxDateFormat
			// 
			comboboxDateFormat.ListProperties.ColumnOnLeft = false;
			resources.ApplyResources(comboboxDateFormat, "comboboxDateFormat");
			comboboxDateFormat.Name = "comboboxDateFormat";
			comboboxDateFormat.Palette.BaseScheme = (ColorScheme)29;
			comboboxDateFormat.Palette.BlendStyle = (BlendStyle)2;
			comboboxDateFormat.Palette.Window = Color.FromArgb(245, 245, 245);

			groupBoxDisplayParams.Controls.Add(labelDate);
			groupBoxDisplayParams.Controls.Add(labelTime);
			groupBoxDisplayParams.Controls.Add(comboboxDateFormat);
			groupBoxDisplayParams.Controls.Add(timePicker);
			groupBoxDisplayParams.Controls.Add(comboboxTimeFormat);
			groupBoxDisplayParams.Controls.Add(datePicker);
			resources.ApplyResources(groupBoxDisplayParams, "groupBoxDisplayParams");
			groupBoxDisplayParams.Name = "groupBoxDisplayParams";
			groupBoxDisplayParams.Palette.BaseScheme = (ColorScheme)29;
			groupBoxDisplayParams.Palette.BlendStyle = (BlendStyle)2;
			groupBoxDisplayParams.Palette.Window = Color.FromArgb(245, 245, 245);
			groupBoxDisplayParams.TabStop = false;

			resources.ApplyResources(labelDate, "labelDate");
			labelDate.Name = "labelDate";
			resources.ApplyResources(labelTime, "labelTime");
			labelTime.Name = "labelTime";
			comboboxTimeFormat.ListProperties.ColumnOnLeft = false;
			resources.ApplyResources(comboboxTimeFormat, "comboboxTimeFormat");
			comboboxTimeFormat.Name = "comboboxTimeFormat";
			comboboxTimeFormat.Palette.BaseScheme = (ColorScheme)29;
			comboboxTimeFormat.Palette.BlendStyle = (BlendStyle)2;
			comboboxTimeFormat.Palette.Window = Color.FromArgb(245, 245, 245);
			// 
			// labelDisplayParam
			// 
			resources.ApplyResources(labelDisplayParam, "labelDisplayParam");
			labelDisplayParam.Name = "labelDisplayParam";

			comboBoxDisplayParam.ListProperties.ColumnOnLeft = false;
			resources.ApplyResources(comboBoxDisplayParam, "comboBoxDisplayParam");
			comboBoxDisplayParam.Name = "comboBoxDisplayParam";
			comboBoxDisplayParam.Palette.BaseScheme = (ColorScheme)29;
			comboBoxDisplayParam.Palette.BlendStyle = (BlendStyle)2;
			comboBoxDisplayParam.Palette.Window = Color.FromArgb(245, 245, 245);
			// 
			// SettingPropertyDateTimeControl
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(comboBoxDisplayParam);
			Controls.Add(labelDisplayParam);
			Controls.Add(buttonVariable);
			Controls.Add(textBoxVariable);
			Controls.Add(radioButtonVariable);
			Controls.Add(radioButtonConstant);
			Controls.Add(groupBoxDisplayParams);
			Name = "SettingPropertyDateTimeControl";
			Leave += SettingPropertyDateTimeControl_Leave;
			groupBoxDisplayParams.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
