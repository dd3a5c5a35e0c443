/*
 * Visual logic container whose sync table setup points the interpreter input area at the start of
 * the global variables, with a size of 0.
 */
namespace Jalmenex.ProgrammableRelay.Series200
{
    using Jalmenex.ProgrammableRelay.Interfaces;

    public sealed class ContainerVisualLogic : BaseVisualContainer
    {
        public override void InitializeSyncTable(CompositeGenerator generator)
        {
            // A null generator is rejected with GeneratorException before the dictionary is read.
            if (generator == null)
                throw new GeneratorException();
            GlobalVariableDictionary dictionaryOfGlobalVariables = generator.GlobalVariableDictionary;

            _imem.SetInputArea(dictionaryOfGlobalVariables.StartingAddress, 0);
        }
    }
}
