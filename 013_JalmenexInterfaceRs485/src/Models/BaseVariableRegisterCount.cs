/*
 * Abstract value-object base whose subclasses report how many registers a variable of a given type
 * occupies.
 */
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InterfaceRs485.Models
{
	[System.Serializable]
	public abstract class BaseVariableRegisterCount : ValueObject<BaseVariableRegisterCount>
	{
		protected BaseVariableRegisterCount() {}

		public abstract int GetRegisterCount(VariableType variableType);
	}
}
