/*
 * Creates variables in a memory pool: scalars by type and id, network variables at an offset, and
 * arrays by ArrayType.
 */
namespace Jalmenex.ProgrammableRelay.Factories
{
    public interface IVariableFactory
    {
        BaseVariable CreateVariable(MemoryPool memoryPool, VariableType valueType, int id);

        BaseVariable CreateNetworkVariable(MemoryPool memoryPool, VariableType valueType, int id, int offset);
        
        DeviceArrayVariable CreateArrayVariable(MemoryPool memoryPool, ArrayType arrayType, int arrayId);
    }
}
