/*
 * Decides whether an RS-485 variable clashes with any variable in a given set, where a clash needs
 * both overlapping addresses and overlapping read/write functions. An optional inner specification
 * narrows which set members count; when none is given every member counts.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Specifications
{
    public sealed class MasterVariablesIntersectionSpecification : ISpecification<IRs485VariableInfo>
    {
        private readonly CheckAddressIntersectionService _checkAddressIntersection;
        private readonly ISpecification<IRs485VariableInfo> _specification;
        private readonly IEnumerable<IRs485VariableInfo> _variables;

        public MasterVariablesIntersectionSpecification(IEnumerable<IRs485VariableInfo> variables, ISpecification<IRs485VariableInfo> specification = null)
        {
            _variables = variables;
            _specification = specification;
            _checkAddressIntersection = new CheckAddressIntersectionService();
        }

        public bool IsSatisfied(IRs485VariableInfo entity)
        {
            // && binds tighter than ||, so each step is isSatisfied || (overlap && accepted); once
            // one member matches the result stays true, and an empty set gives false.
            return _variables.Aggregate(false,
                            (isSatisfied, currentVariableInfo) =>
                                isSatisfied || CheckVariableOverlap(entity, currentVariableInfo)
                                            && (_specification?.IsSatisfied(currentVariableInfo) ?? true));
        }

        private bool CheckVariableOverlap(IRs485VariableInfo variable1, IRs485VariableInfo variable2)
        {
            return _checkAddressIntersection.Check(variable1, variable2) && IsFunctionIntersect(variable1, variable2);
        }

        /// <summary>
        /// Functions intersect when the pair shares a read or a write function while both reads and
        /// writes occur across the two, or shares a read function and one has no write, or shares a
        /// write function and one has no read. Example: two read-only variables with different read
        /// functions give false, because their write functions are equal only as None, so
        /// fullIntersection lacks any write and the restricted case needs one read to be None.
        /// </summary>
        private static bool IsFunctionIntersect(IRs485VariableInfo variable1, IRs485VariableInfo variable2)
        {
            var equalRsReadFunctions = variable1.ReadFunction == variable2.ReadFunction;
            var equalRsWriteFunctions = variable1.WriteFunction == variable2.WriteFunction;
            var existAnyWriteFunctions = variable1.WriteFunction != Rs485WriteFunction.None || variable2.WriteFunction != Rs485WriteFunction.None;
            var existAnyReadFunctions = variable1.ReadFunction != Rs485ReadFunction.None || variable2.ReadFunction != Rs485ReadFunction.None;
            var fullIntersection = (equalRsReadFunctions || equalRsWriteFunctions) && existAnyWriteFunctions && existAnyReadFunctions;
            var intersectionWithRestriction = equalRsReadFunctions && (variable1.WriteFunction == Rs485WriteFunction.None ||
                                                                       variable2.WriteFunction == Rs485WriteFunction.None) ||
                                                equalRsWriteFunctions && (variable1.ReadFunction == Rs485ReadFunction.None ||
                                                                          variable2.ReadFunction == Rs485ReadFunction.None);
            return fullIntersection || intersectionWithRestriction;
        }
    }
}
