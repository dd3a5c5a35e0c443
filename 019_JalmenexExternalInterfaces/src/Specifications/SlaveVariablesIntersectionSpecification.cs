/*
 * Checks whether an RS-485 variable's addresses overlap any variable in a given set, optionally
 * counting only members an inner specification accepts; unlike the master version, read and write
 * functions are not compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ExternalInterfaces.Specifications
{
    public sealed class SlaveVariablesIntersectionSpecification : ISpecification<IRs485VariableInfo>
    {
        private readonly IEnumerable<IRs485VariableInfo> _variables;
        private readonly ISpecification<IRs485VariableInfo> _specification;
        private readonly CheckAddressIntersectionService _checkAddressIntersection;

        public SlaveVariablesIntersectionSpecification(IEnumerable<IRs485VariableInfo> variables, ISpecification<IRs485VariableInfo> specification = null)
        {
            _variables = variables;
            _specification = specification;
            _checkAddressIntersection = new CheckAddressIntersectionService();
        }

        public bool IsSatisfied(IRs485VariableInfo entity)
        {
            // An entity whose device model Mode still holds the default value of its type is
            // rejected with ArgumentException before any comparison.
            if (entity.DeviceModelInfo.Mode == default)
            {
                throw new ArgumentException($"{nameof(entity)}"); 
            }

            // True once any accepted member overlaps, false for an empty set; a null inner
            // specification accepts every member.
            return _variables.Aggregate(false,
                            (current, variableInfo) =>
                                current || _checkAddressIntersection.Check(entity, variableInfo)
                                        && (_specification?.IsSatisfied(variableInfo) ?? true));
        }
    }
}
