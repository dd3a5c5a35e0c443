/*
 * Services that building elements call on the compiler. They cover reporting an element with an
 * error and its severity, emitting input-pulling and demultiplexer code into a program, and
 * reading or adding points for the simulator's time, mode and current date.
 */
namespace Jalmenex.Compiling
{
    using Jalmenex.ProgrammableRelay;
    using System;

    public interface ICompiler
    {
        void AddElementWithError(IBuildingElement el, ClassError category);
        void AddInputValuePullingCode(BaseVariable variable, GlobalVariableIndex inputIndex, ProgramCode programCode, ISynchronizationContext context);
        uint GetSimulatorTime();
        bool GetSimulatorModeEnabled();
        DateTime GetSimulatorCurrentDateTime();
        void AddIntermediateSimulatorPoint(DateTime dateTime);
        void AddIntermediateSimulatorPoint(uint timeInterval, uint currentTime);
        void GenerateDemultiplexerCode(int variableId, GlobalVariableIndex inputVariableIndex, ProgramCode program, ISynchronizationContext synchronization);
    }
}
