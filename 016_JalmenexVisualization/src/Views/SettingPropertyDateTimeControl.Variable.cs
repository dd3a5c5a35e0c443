using System;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Elements.ElementProperties;

namespace Jalmenex.Visualization.Views
{
	public partial class SettingPropertyDateTimeControl
	{
		/// <summary>
		/// Binds the date and time to a variable the user picks among those the filter allows.
		/// </summary>
		private void buttonVariable_Click(object sender, EventArgs e)
		{
			var dateTime = (PropertyDateTime)_presenter.PropertyValue;
			var descriptor = dateTime.Value as IVariableDescriptor;
			if (!_presenter.Host.SelectVariableDescriptor(dateTime.TypeProperty, ref descriptor) || descriptor == null || !_filterVariables(descriptor))
				return;
			dateTime.Value = descriptor;
			textBoxVariable.Text = descriptor.ToString();
		}
	}
}
