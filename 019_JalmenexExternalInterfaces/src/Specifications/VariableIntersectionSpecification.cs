/*
 * Checks whether an RS-485 variable overlaps any variable in a given set. A set member matches
 * when its registers overlap, the read/write functions count as compatible, and the optional extra
 * specification, if one was given, accepts that member. IsSatisfied ORs the per-member results, so
 * an empty set gives false.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces.Specifications
{
	public sealed class VariableIntersectionSpecification : ISpecification<IRs485VariableInfo>
	{
		private readonly IEnumerable<IRs485VariableInfo> _variables;
		private readonly ISpecification<IRs485VariableInfo> _specification;

		public VariableIntersectionSpecification(IEnumerable<IRs485VariableInfo> variables, ISpecification<IRs485VariableInfo> specification = null)
		{
			_variables = variables;
			_specification = specification;
		}

		#region Implementation of ISpecification<IRs485VariableInfo>

		public bool IsSatisfied(IRs485VariableInfo entity)
		{
			// Aggregate walks every member, but once a match is found the || skips the remaining
			// checks.
			return _variables.Aggregate(false, (current, variableInfo) =>
				current || (IsAddressIntersect(entity, variableInfo)
								&& IsFunctionIntersect(entity, variableInfo)
								&& (_specification?.IsSatisfied(variableInfo) ?? true)));
		}

		private static bool IsAddressIntersect(IRs485VariableInfo variable1, IRs485VariableInfo variable2)
		{
			var count1 = variable1.GetRegisterCount();
			var count2 = variable2.GetRegisterCount();

			// Two Bit variables collide only on the same register and bit. A Bit paired with a
			// wider type falls through to the range test.
			if (variable1.Type == ProgrammableRelay.VariableType.Bit && variable2.Type == ProgrammableRelay.VariableType.Bit)
			{
				return variable1.Register == variable2.Register && variable1.Bit == variable2.Bit;
			}

			// The ranges are inclusive, from Register to Register+count-1. For example, register
			// 10 with count 2 covers 10–11, so register 11 intersects and register 12 does not.
			return ((variable2.Register >= variable1.Register) && (variable2.Register <= variable1.Register + count1 - 1)) ||
					((variable1.Register >= variable2.Register) && (variable1.Register <= variable2.Register + count2 - 1));
		}

		private static bool IsFunctionIntersect(IRs485VariableInfo variable1, IRs485VariableInfo variable2)
		{
			// Both tests must hold. Differing read functions still match when a write function is
			// involved.
			return IsReadFunctionsEqualOrAnyWriteFunctionSet(variable1, variable2)
					&& IsReadFunctionsEqualOrWriteFunctionsEqualOrSet(variable1, variable2);
		}

		private static bool IsReadFunctionsEqualOrAnyWriteFunctionSet(IRs485VariableInfo variable1, IRs485VariableInfo variable2)
		{
			return variable2.ReadFunction == variable1.ReadFunction || variable2.WriteFunction != ProgrammableRelay.Rs485WriteFunction.None || variable1.WriteFunction != ProgrammableRelay.Rs485WriteFunction.None;
		}

		private static bool IsReadFunctionsEqualOrWriteFunctionsEqualOrSet(IRs485VariableInfo variable1, IRs485VariableInfo variable2)
		{
			// This passes on equal read functions, on equal write functions, or when both write
			// functions are set.
			return variable2.ReadFunction == variable1.ReadFunction || variable2.WriteFunction == variable1.WriteFunction || variable2.WriteFunction != ProgrammableRelay.Rs485WriteFunction.None && variable1.WriteFunction != ProgrammableRelay.Rs485WriteFunction.None;
		}

		#endregion
	}
}
