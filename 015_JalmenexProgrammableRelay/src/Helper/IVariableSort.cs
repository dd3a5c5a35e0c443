/*
 * Returns real variables in an order that each implementation defines.
 */
using System.Collections.Generic;
using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay.Helper
{
    public interface IVariableSort
    {
        IEnumerable<IRealVariable> Sort(IEnumerable<IRealVariable> variables);
    }
}
