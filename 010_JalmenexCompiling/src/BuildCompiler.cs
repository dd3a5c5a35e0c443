namespace Jalmenex.Compiling
{
    using Jalmenex.ProgrammableRelay;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The compiler and compiler state of a plain build, with no simulator: each element emits its
    /// own code, and the elements reported with errors are kept for the caller.
    /// </summary>
    public sealed class BuildCompiler : ICompiler, ICompilerState
    {
        private readonly ISynchronizationContext _context;

        public BuildCompiler(ISynchronizationContext context)
        {
            this._context = context;
        }

        public IList<KeyValuePair<IBuildingElement, ClassError>> Errors { get; } = new List<KeyValuePair<IBuildingElement, ClassError>>();

        public void HandleStartBuilding() =>
            this.Errors.Clear();

        public void HandleBuildElement(IBuildingElement element, ProgramCode program, ICompiler compiler) =>
            element.Build(program, compiler, this._context);

        public void HandleFinishBuilding()
        {
        }

        public void AddElementWithError(IBuildingElement el, ClassError category) =>
            this.Errors.Add(new KeyValuePair<IBuildingElement, ClassError>(el, category));

        public bool GetSimulatorModeEnabled() =>
            false;

        /// <summary>
        /// The simulator's clock and input code belong to a simulation run, which this build is not.
        /// </summary>
        public uint GetSimulatorTime() =>
            throw new NotSupportedException();

        public DateTime GetSimulatorCurrentDateTime() =>
            throw new NotSupportedException();

        public void AddIntermediateSimulatorPoint(DateTime dateTime) =>
            throw new NotSupportedException();

        public void AddIntermediateSimulatorPoint(uint timeInterval, uint currentTime) =>
            throw new NotSupportedException();

        public void AddInputValuePullingCode(BaseVariable variable, GlobalVariableIndex inputIndex, ProgramCode programCode, ISynchronizationContext context) =>
            throw new NotSupportedException();

        public void GenerateDemultiplexerCode(int variableId, GlobalVariableIndex inputVariableIndex, ProgramCode program, ISynchronizationContext synchronization) =>
            throw new NotSupportedException();
    }
}
