/*
 * Serializable copy of a variable's id, name, value-type text and descriptor runtime type name.
 * Restoring through VariableDescriptorConverter or ActionGroupsConverter reads back only the Id.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
	[Serializable]
	class PersistanceVariable
	{
		public PersistanceVariable(Guid uniqueId, string nameVariable, string variableValueType, string variableType)
		{
			Id = uniqueId;
			NameVariable = nameVariable;
			VariableValueType = variableValueType;
			VariableType = variableType;
		}

		public Guid Id
		{
			get;
			set;
		}

		public string NameVariable
		{
			get;
			set;
		}

		public string VariableValueType
		{
			get;
			set;
		}

		public string VariableType
		{
			get;
			set;
		}
	}
}
