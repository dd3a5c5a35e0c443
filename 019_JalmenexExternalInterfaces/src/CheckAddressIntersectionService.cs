/*
 * Tells whether two variables use overlapping registers. Two binary variables clash only on the
 * same register and bit. Any other pair clashes when either start register falls inside the
 * other's register span.
 */
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces
{
	public class CheckAddressIntersectionService
	{
		public bool Check(IRs485VariableInfo variable1, IRs485VariableInfo variable2)
		{
			var registerCount1 = variable1.GetRegisterCount();
			var registerCount2 = variable2.GetRegisterCount();
			if (variable1.Type == VariableType.Binary && variable2.Type == VariableType.Binary)
			{
				return variable1.Register == variable2.Register && variable1.Bit == variable2.Bit;
			}

			// Example: variable1 at register 10 with 2 registers covers 10..11, so variable2 at 11
			// overlaps and variable2 at 12 does not.
			return variable2.Register >= variable1.Register && variable2.Register <= (variable1.Register + registerCount1 - 1) || // 2 входит в диапазон 1
				   variable1.Register >= variable2.Register && variable1.Register <= (variable2.Register + registerCount2 - 1); // 1 входит в диапазон 2
		}
	}
}
