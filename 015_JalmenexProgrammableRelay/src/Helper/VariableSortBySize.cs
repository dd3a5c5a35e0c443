/*
 * Singleton sort that orders real variables largest first by GetSize; OrderByDescending is stable,
 * so equal sizes keep their input order, and evaluation is deferred.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay.Helper
{
internal sealed class VariableSortBySize : IVariableSort
{
public static IVariableSort Instance => _instance;

private VariableSortBySize()
{
}

public IEnumerable<IRealVariable> Sort(IEnumerable<IRealVariable> variables)
{
return variables.OrderByDescending(item => item.GetSize());
}

private static readonly IVariableSort _instance = new VariableSortBySize();
}
}
