/*
 * Hooks that ProgramLinker calls in order: start once, then each element in turn, then finish
 * once.
 */
namespace Jalmenex.Compiling
{
    using Jalmenex.ProgrammableRelay;

    public interface ICompilerState
    {
        void HandleStartBuilding();
        void HandleBuildElement(IBuildingElement element, ProgramCode program, ICompiler compiler);
        void HandleFinishBuilding();
    }
}
