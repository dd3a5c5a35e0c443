/*
 * Runs a functional block on a program, with loosely typed arguments and result.
 */
namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public interface IFunctionalBlockBuilder
    {
        object ExecuteFb(ProgramCode program, params object[] args);
    }
}
