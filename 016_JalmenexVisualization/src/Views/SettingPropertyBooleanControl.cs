using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Jalmenex.Visualization.Presenters;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Visualization.Views
{
    public partial class SettingPropertyBooleanControl : UserControl
    {
        private readonly BindingEditBasePresenter<object> _presenter;
        private readonly Func<IVariableDescriptor, bool> _filterVariables;

        public SettingPropertyBooleanControl()
        {
            InitializeComponent();
            comboBox_Constant.Items.AddRange(new object[] {Resources.Yes, Resources.No});
        }

        internal SettingPropertyBooleanControl(BindingEditBasePresenter<object> presenter, IWindowsFormsEditorService editorService, Func<IVariableDescriptor, bool> filterVariables) : this()
        {
            components = new Container();
            _presenter = presenter;
            _filterVariables = filterVariables;

            var bindingSourceController = new BindingSource(components);
            bindingSourceController.Add(presenter);

            // The radio buttons use formatting and update on every change, so switching mode
            // reaches the presenter before focus leaves.
            radioButton_Variable.DataBindings.Add("Checked", bindingSourceController, "IsBindingToVariable", true, DataSourceUpdateMode.OnPropertyChanged);
            radioButton_Constant.DataBindings.Add("Checked", bindingSourceController, "IsBindingToConstant", true, DataSourceUpdateMode.OnPropertyChanged);

            // Each input is enabled only while its mode is active, which keeps the constant and
            // variable inputs exclusive.
            comboBox_Constant.DataBindings.Add("Enabled", bindingSourceController, "IsBindingToConstant");
            textBox_Variable.DataBindings.Add("Enabled", bindingSourceController, "IsBindingToVariable");
            button_Variable.DataBindings.Add("Enabled", bindingSourceController, "IsBindingToVariable");

            // view behaviour
            object propertyValue = presenter.PropertyValue;
            // A constant maps to the combo index: true is 0 (Yes) and false is 1 (No), the order
            // the items were added in; a text that is no boolean shows as No.
            if (presenter.IsBindingToConstant)
                comboBox_Constant.SelectedIndex = bool.TryParse(presenter.PropertyValue.ToString(), out bool constant) && constant ? 0 : 1;
            else textBox_Variable.Text = propertyValue == null ? string.Empty : propertyValue.ToString();

            button_Variable.Click += buttonVariable_Click;
        }

        /// <summary>
        /// Binds the property to a variable of its type that the user picks among those the filter allows.
        /// </summary>
        private void buttonVariable_Click(object sender, EventArgs e)
        {
            IVariableDescriptor descriptor = null;
            if (!_presenter.Host.SelectVariableDescriptor(((BasePropertyElement)_presenter.PropertyValue).TypeProperty, ref descriptor) || !_filterVariables(descriptor))
                return;
            _presenter.PropertyValue = descriptor;
            textBox_Variable.Text = descriptor.ToString();
        }

        internal void SettingPropertyBoolControl_Leave(object sender, EventArgs e)
        {
            // A constant is written back when focus leaves the control or its drop-down closes
            // (PropertyVariableEditor), and only in constant mode; a variable binding is not touched here.
            if (radioButton_Constant.Checked)
                _presenter.PropertyValue = comboBox_Constant.SelectedIndex == 0;
        }
    }
}
