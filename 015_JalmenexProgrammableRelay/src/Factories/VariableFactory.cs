/*
 * Creates device variables from value or array types and reserves their space in a memory pool;
 * network variables instead receive a fixed address inside the pool.
 */
using System.Linq;

namespace Jalmenex.ProgrammableRelay.Factories
{
public sealed class VariableFactory : IVariableFactory
{
public BaseVariable CreateVariable(MemoryPool memoryPool, VariableType valueType, int id)
{
var automaticVariable = new DeviceVariable(new VariableTemplate(valueType, memoryPool.StorageType), id);
memoryPool.ReserveVariable(automaticVariable.Template);
return automaticVariable;
}

public DeviceArrayVariable CreateArrayVariable(MemoryPool memoryPool, ArrayType arrayType, int arrayId)
{
// One element template per index of each range: two ranges with lengths 3 and 2 give five
// templates.
var elementTemplates = from range in arrayType.Ranges
from _ in Enumerable.Range(1, range.GetLength())
select new VariableTemplate(arrayType.ElementType,
memoryPool.StorageType);
var template = new VariableArrayTemplate(elementTemplates, arrayType.ElementType, memoryPool.StorageType);
// Element variables get index -1 and a template of the element type; their count comes from the
// array type's total length.
var variables = Enumerable.Repeat(0, arrayType.GetLength()).Select(_ => new ArrayElementVariable(new VariableTemplate(arrayType.ElementType,
memoryPool.StorageType), EmptyVariableIndex)).ToArray();
var deviceArrayVariable = new DeviceArrayVariable(template, variables, arrayId);
memoryPool.ReserveVariable(deviceArrayVariable.Template);
return deviceArrayVariable;
}

public BaseVariable CreateNetworkVariable(MemoryPool memoryPool, VariableType valueType, int id, int offset)
{
// No reservation is made here; the address is fixed instead, e.g. pool start 0x200 with offset 6
// gives 0x206.
return new DeviceVariable(new VariableTemplate(valueType, memoryPool.StorageType), id) { Address = memoryPool.StartingAddress + offset };
}

private const int EmptyVariableIndex = -1;
}
}
