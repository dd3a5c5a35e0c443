/*
 * Returns the real variable that belongs to a given program.
 */
using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay;

public interface IVariableStorage
{
    IRealVariable GetVariable(ProgramCode program);
}
