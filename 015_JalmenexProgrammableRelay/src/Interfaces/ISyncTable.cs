/*
 * Writes sync table areas into a Bingo from address, advancing it by ref; also holds a global
 * buffer address.
 */
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay.Interfaces;

public interface ISyncTable
{
    int AddressGlobalBuffer { get; set; }
        
    void Build(IEnumerable<SyncTableArea> areas, Bingo bingo, ref int address);
}
