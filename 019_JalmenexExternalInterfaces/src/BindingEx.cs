/*
 * Data binding that checks an IDataErrorInfo while formatting. While the bound data member has an
 * error message, the control keeps its own current property value instead of taking the formatted
 * source value, so invalid input the user typed stays visible. Otherwise normal formatting runs.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces
{
	public sealed class BindingEx : Binding
	{
		private IDataErrorInfo _dataErrorInfo;

		public IDataErrorInfo DataErrorInfo
		{
			get => _dataErrorInfo;

			// A value is accepted only while no error source is held: assigning over an existing
			// one throws InvalidOperationException, and a null value throws ArgumentNullException.
			set => _dataErrorInfo = _dataErrorInfo == null
				? value ?? throw new ArgumentNullException(nameof(value))
				: throw new InvalidOperationException();
		}

		public BindingEx(string propertyName, object dataSource, string dataMember, IDataErrorInfo dataErrorInfo)
			: base(propertyName, dataSource, dataMember)
		{
			_dataErrorInfo = dataErrorInfo ?? throw new ArgumentNullException(nameof(dataErrorInfo));
		}

		public BindingEx(
			string propertyName,
			object dataSource,
			string dataMember,
			IDataErrorInfo dataErrorInfo,
			bool formattingEnabled,
			DataSourceUpdateMode dataSourceUpdateMode)
			: base(propertyName, dataSource, dataMember, formattingEnabled, dataSourceUpdateMode)
		{
			_dataErrorInfo = dataErrorInfo ?? throw new ArgumentNullException(nameof(dataErrorInfo));
		}

		protected override void OnFormat(ConvertEventArgs cevent)
		{
			if (String.IsNullOrEmpty(_dataErrorInfo?[BindingMemberInfo.BindingField]) == false)
			{
				// Reads the control property named by PropertyName through reflection; a null
				// Control or no public property of that name throws.
				PropertyInfo controlPropertyInfo = Control?.GetType().GetProperty(PropertyName);
				if (controlPropertyInfo == null)
				{
					throw new InvalidOperationException();
				}

				cevent.Value = controlPropertyInfo.GetValue(Control, null);
			}
			else
			{
				base.OnFormat(cevent);
			}
		}
	}
}
