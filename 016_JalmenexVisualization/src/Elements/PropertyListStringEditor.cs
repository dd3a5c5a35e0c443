/*
 * Edits a string-list property of a screen element in a drop-down. Each entry is wrapped in a view
 * model limited by the element's ElementLength, the edited entries replace the list, and the
 * document is marked modified only when the texts differ. The value is then validated, the
 * property change is raised and the element is redrawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;
using Jalmenex.ExternalInterfaces;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Views;

namespace Jalmenex.Visualization.Elements
{
	internal sealed class PropertyListStringEditor : UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider == null)
			{
				throw new ArgumentNullException("provider");
			}
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			IWindowsFormsEditorService windowsFormsEditorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// Without an editor service the value comes back unchanged and nothing is edited.
			if (windowsFormsEditorService == null)
			{
				return value;
			}
			if (context.Instance is not ControlElement controlElement)
			{
				throw new ArgumentException("controlElement не является производным от ControlElement.");
			}
			if (context.PropertyDescriptor is not ElementPropertyDescriptor elementPropertyDescriptor)
			{
				throw new ArgumentException("context.PropertyDescriptor должен быть производным от ElementPropertyDescriptor.");
			}
			PropertyListString propertyListString = (PropertyListString)elementPropertyDescriptor.PropertyElement;
			// Convert.ToUInt16 throws OverflowException if ElementLength is outside 0 to 65535;
			// the same limit goes to each row and to the presenter.
			using (PropertyListStringView propertyListStringView = new PropertyListStringView(new ListStringEditorPresenter(new SourceList<StringListItemViewModel>(from item in propertyListString.StringList
			select new StringListItemViewModel(Convert.ToUInt16(controlElement.GetProperty("ElementLength").Value))
			{
				Number = item.Key,
				Value = item.Value
			}), controlElement.Display, Convert.ToUInt16(controlElement.GetProperty("ElementLength").Value))))
			{
				// The query's source object is read here, before the edit, but its items are
				// enumerated only at the comparison below.
				IEnumerable<string> source = from item in propertyListString.StringList
				select item.Value;
				windowsFormsEditorService.DropDownControl(propertyListStringView);
				// ToDictionary throws ArgumentException if two edited rows have the same number.
				Dictionary<ushort, string> dictionary = propertyListStringView.GetData().Cast<StringListItemViewModel>().ToDictionary((StringListItemViewModel item) => item.Number, (StringListItemViewModel item) => item.Value);
				propertyListString.StringList = dictionary;
				// Only texts are compared, in enumeration order, so renumbering entries whose
				// texts stay the same sends no modified signal.
				if (!source.SequenceEqual(from item in dictionary
				select item.Value))
				{
					((ModifiedService)controlElement.Drawing.GetServiceOfType(typeof(ModifiedService)))?.Signal();
				}
			}
			// VerifyValue may replace the value before the change is raised and the element is
			// refreshed.
			value = propertyListString.Value;
			controlElement.VerifyValue(ref value, propertyListString.PropertyValidator);
			controlElement.OnPropertyChanged(propertyListString.Name);
			controlElement.Refresh();
			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
	}
}
