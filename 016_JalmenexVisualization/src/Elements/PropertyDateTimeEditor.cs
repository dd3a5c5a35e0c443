/*
 * Edits a date-time property of a screen element in a property-grid drop-down. A
 * BindingEditPresenter is built over the property and the element's host, and a date-time control
 * is shown that offers only variables whose type passes VariableTypeCast.Check against the
 * property's type. After the drop-down closes, the value is read back from the presenter and
 * passed through the element's validator before it is returned.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Views;

namespace Jalmenex.Visualization.Elements
{
	internal sealed class PropertyDateTimeEditor : UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService windowsFormsEditorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// Without an editor service the incoming value is returned unchanged.
			if (windowsFormsEditorService == null)
			{
				return value;
			}
			ControlElement controlElement = context.Instance as ControlElement;
			// A context instance that is not a ControlElement throws ArgumentNullException; a null
			// context fails earlier with NullReferenceException.
			if (controlElement == null)
			{
				throw new ArgumentNullException("controlElement");
			}
			BasePropertyElement propertyElement = ((ElementPropertyDescriptor)context.PropertyDescriptor).PropertyElement;
			BindingEditPresenter controller = new BindingEditPresenter(propertyElement, controlElement.GetHost());
			SettingPropertyDateTimeControl settingPropertyDateTimeControl = new SettingPropertyDateTimeControl(controller, windowsFormsEditorService, variableDescriptor => VariableTypeCast.Check(variableDescriptor.TypeVariable, propertyElement.TypeProperty));
			// DropDownControl blocks until the drop-down closes, so the presenter's value below
			// reflects the user's edit.
			windowsFormsEditorService.DropDownControl(settingPropertyDateTimeControl);
			// The cast throws InvalidCastException if the presenter's value is not a
			// PropertyDateTime.
			object value2 = ((PropertyDateTime)controller.PropertyValue).Value;
			controlElement.VerifyValue(ref value2, ((ElementPropertyDescriptor)context.PropertyDescriptor).PropertyElement.PropertyValidator);
			return value2;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
	}
}
