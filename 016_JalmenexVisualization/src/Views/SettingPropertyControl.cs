/*
 * Edits one property value either as a constant typed into a text box or as a variable picked with
 * a button, with all five inputs bound through one BindingSource to a controller. The radio
 * buttons push their Checked state to the controller as it changes, and the controller's
 * IsBindingToConstant and IsBindingToVariable then enable the matching inputs; leaving the control
 * ends the edit.
 */
using System.Windows.Forms;
using Jalmenex.Visualization.Presenters;

namespace Jalmenex.Visualization.Views
{
    public partial class SettingPropertyControl : UserControl
    {
        public SettingPropertyControl()
        {
            InitializeComponent();
        }

        internal SettingPropertyControl(IPropertyValueEditorController controller) : this()
        {
            // The container owns the BindingSource, so the designer's Dispose disposes the binding
            // source along with the control.
            components = new System.ComponentModel.Container();
            var bindingSourceController = new BindingSource(components);
            bindingSourceController.Add(controller);

            radioButton_Variable.DataBindings.Add(MVP.BaseViewModel.GetPropertyName(() => radioButton_Variable.Checked), bindingSourceController, MVP.BaseViewModel.GetPropertyName(() => controller.IsBindingToVariable), true, DataSourceUpdateMode.OnPropertyChanged);
            radioButton_Constant.DataBindings.Add(MVP.BaseViewModel.GetPropertyName(() => radioButton_Constant.Checked), bindingSourceController, MVP.BaseViewModel.GetPropertyName(() => controller.IsBindingToConstant), true, DataSourceUpdateMode.OnPropertyChanged);


            textBox_Constant.DataBindings.Add(MVP.BaseViewModel.GetPropertyName(() => textBox_Constant.Enabled), bindingSourceController, MVP.BaseViewModel.GetPropertyName(() => controller.IsBindingToConstant), false, DataSourceUpdateMode.OnPropertyChanged);
            textBox_Variable.DataBindings.Add(MVP.BaseViewModel.GetPropertyName(() => textBox_Variable.Enabled), bindingSourceController, MVP.BaseViewModel.GetPropertyName(() => controller.IsBindingToVariable), false, DataSourceUpdateMode.OnPropertyChanged);
            button_Variable.DataBindings.Add(MVP.BaseViewModel.GetPropertyName(() => button_Variable.Enabled), bindingSourceController, MVP.BaseViewModel.GetPropertyName(() => controller.IsBindingToVariable));

            // OnPropertyChanged hands each keystroke in the constant box to the controller at
            // once, not only when the control validates.
            textBox_Constant.DataBindings.Add(MVP.BaseViewModel.GetPropertyName(() => textBox_Constant.Text), bindingSourceController, MVP.BaseViewModel.GetPropertyName(() => controller.ConstantValueText), false, DataSourceUpdateMode.OnPropertyChanged);
            textBox_Variable.DataBindings.Add(MVP.BaseViewModel.GetPropertyName(() => textBox_Variable.Text), bindingSourceController, MVP.BaseViewModel.GetPropertyName(() => controller.VariableValueText), false, DataSourceUpdateMode.OnPropertyChanged);

            // Picking the variable and committing the edit are both left entirely to the
            // controller.
            button_Variable.Click += (a, b) => controller.OnSelectVariableDescriptor();
            //commit to controller
            Leave += (a, b) => controller.EndEdit();
        }
    }
}
