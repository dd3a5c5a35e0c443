/*
 * Program element that emits code into a ProgramCode through Build, with input and output
 * simulation hooks taking the same arguments.
 */
namespace Jalmenex.Compiling
{
    using Jalmenex.ProgrammableRelay;
    using System.Runtime.CompilerServices;

    public interface IBuildingElement
    {
        void Build(ProgramCode program, ICompiler container, ISynchronizationContext context);
        void SimulationInput(ProgramCode program, ICompiler compiler, ISynchronizationContext context);
        void SimulationOutput(ProgramCode program, ICompiler compiler, ISynchronizationContext context);
    }
}
