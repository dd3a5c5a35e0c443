/*
 * Supplies a sequence of MasterModbusInfo items through one method.
 */
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures;

namespace Jalmenex.ProgrammableRelay
{
    public interface IMasterModbusCollection
    {
        IEnumerable<MasterModbusInfo> GetMasterModbusCollection();
    }
}
