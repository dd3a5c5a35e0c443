/*
 * Compiles building elements into program code by driving a compiler state object over them.
 * CompileProgram saves the program's begin variable index. CompilingElements then restores that
 * index, resets the line, the instruction counter and the stack, and passes each element to the
 * state between the start and finish calls. An optional one-time hook can add code at the end, and
 * an end-of-program marker is always appended.
 */
namespace Jalmenex.Compiling
{
    using Jalmenex.Compiling.Properties;
    using Jalmenex.ProgrammableRelay;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;

    public sealed class ProgramLinker
    {
        private readonly ICompiler _compiler;
        private Action<ProgramCode, ICompiler> _addCodeAfterBuildCommand;
        private ICompilerState _state;

        public ProgramLinker(ICompiler compiler, ICompilerState state)
        {
            this._compiler = compiler;
            this._state = state;
        }

        public void CompileProgram(ProgramItem programItem, CancellationToken cancellationToken)
        {
            ProgramCode program = programItem.Program;
            // The index is saved here and restored at the start of CompilingElements, so compiling
            // the same program again restarts from this index.
            program.SaveBeginIndexVariable();
            this.CompilingElements(program, programItem.Elements, cancellationToken);
        }

        public void StartBuildingGeneratorToStream(Generator generator, Stream stream)
        {
            generator.BuildAll(stream);
        }

        public void CompilingElements(ProgramCode program, IEnumerable<IBuildingElement> elements, CancellationToken cancellationToken)
        {
            try
            {
                program.LoadBeginIndexVariable();
                program.ResetCodeLine();
                program.ResetInstructionCounter();
                program.Stack.Clear();
                this._state.HandleStartBuilding();
                foreach (IBuildingElement element in elements)
                {
                    // Cancellation is checked only between elements, by throwing
                    // OperationCanceledException.
                    cancellationToken.ThrowIfCancellationRequested();
                    this._state.HandleBuildElement(element, program, this._compiler);
                }
                this._state.HandleFinishBuilding();
                this._addCodeAfterBuildCommand?.Invoke(program, this._compiler);
                // Anything left on the stack after all elements and the hook is reported as a
                // ProgrammableRelayException.
                if (program.Stack.Count > 0)
                {
                    throw new ProgrammableRelayException(Resources.String10);
                }
            }
            finally
            {
                // This runs in finally, so the end marker is added even after cancellation or an
                // exception.
                program.AddEndOfProgram();
            }
        }

        public Action<ProgramCode, ICompiler> AddCodeToEndProgramCommand
        {
            get => 
                this._addCodeAfterBuildCommand;
            set
            {
                // The hook can be assigned only once; any later assignment, even null, throws.
                if (this._addCodeAfterBuildCommand != null)
                {
                    throw new ProgrammableRelayException();
                }
                this._addCodeAfterBuildCommand = value;
            }
        }

        public ICompilerState State
        {
            // Reading the state throws InvalidOperationException when it was set to null.
            get => 
                this._state ?? throw new InvalidOperationException();
            set => 
                this._state = value;
        }
    }
}
