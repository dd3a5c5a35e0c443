/*
 * Builder facade that also finds a real variable by Guid and gives a variable's global offset.
 */
using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public interface ISeries200BuilderFacade : IBuilderFacade
    {
        int GetGlobalVariableOffset(IRealVariable variable);

        IRealVariable GetVariable(System.Guid uniqueId);
    }
}
