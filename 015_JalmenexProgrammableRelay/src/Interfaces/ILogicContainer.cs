/*
 * Logic container: holds a ProgramDescriptor, reports an offset for an architecture, and writes
 * its sync table into a Bingo, advancing address by ref.
 */
using Jalmenex.ProgrammableRelay.Structures;

namespace Jalmenex.ProgrammableRelay.Interfaces;

internal interface ILogicContainer
{
    ProgramDescriptor ProgramDescriptor { get; set; }
        
    int GetOffsetToSize(Architecture architecture);

    void BuildSyncTable(Bingo bingo, ref int address);
}
