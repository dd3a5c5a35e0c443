/*
 * Visual logic variant that records the global variables' starting address as the sync table's
 * global buffer rather than as an interpreter input area.
 */
namespace Jalmenex.ProgrammableRelay.Series200
{
    using Jalmenex.ProgrammableRelay.Interfaces;

    public sealed class ContainerVisualLogicVer2 : BaseVisualContainer
    {
        public override void InitializeSyncTable(CompositeGenerator compositeGenerator)
        {
            _table.AddressGlobalBuffer = compositeGenerator.GlobalVariableDictionary.StartingAddress;
        }
    }
}
