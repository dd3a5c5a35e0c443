/*
 * Describes one variable of a device by name, data type, register number and comment. Every
 * property is a plain read-write wrapper over its field. The parameterless constructor gives empty
 * strings, the Invalid type and register 0 instead of nulls.
 */
using System;
using System.ComponentModel;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485.Properties;
using Jalmenex.InterfaceRs485.Views;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InterfaceRs485.Models
{
	[Serializable]
	public class DeviceMetaDataVariable
	{
		/// <summary>
		/// No argument is checked, so null strings and the Invalid type are stored as given.
		/// </summary>
		public DeviceMetaDataVariable(string name, VariableType type, uint register, string comment)
		{
			VariableName = name;
			VariableDataType = type;
			VariableRegister = register;
			Comment = comment;
		}

		public DeviceMetaDataVariable()
		{
			VariableName = "";
			VariableDataType = VariableType.Invalid;
			VariableRegister = 0;
			Comment = "";
		}

		private string _variableName;


		public string VariableName
		{
			get { return _variableName; }
			set { _variableName = value; }
		}

		private VariableType _variableDataType;

		/// <summary>
		/// TypeDescriptor-based editors such as PropertyGrid use this converter to show and parse
		/// the type.
		/// </summary>
		[TypeConverter(typeof(EnumTypeConverter))]
		public VariableType VariableDataType
		{
			get { return _variableDataType; }
			set { _variableDataType = value; }
		}

		private uint _variableRegister;

		/// <summary>
		/// Being a uint, the register cannot be negative and ranges from 0 to 4294967295.
		/// </summary>
		public uint VariableRegister
		{
			get { return _variableRegister; }
			set { _variableRegister = value; }
		}

		private string _comment;

		public string Comment
		{
			get { return _comment; }
			set { _comment = value; }
		}
	}
}
