/*
 * Describes one Modbus read/write request, made either for a single variable or for a group of
 * variables. A factory method fills the type, function and register fields, Analyze resolves the
 * data, event and status variables through the builder facade, and Build turns them into
 * global-buffer addresses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures
{
public sealed class ModbusRequestInfo
{
public static ModbusRequestInfo FromVariable(IModbusVariableInfo variable, GlobalVariableDictionary globals)
{
return new ModbusRequestInfo(variable, globals, new[] { variable.VariableId }).
Initialize(variable.Type, variable.GetRegisterCount(), variable.GetReadFunction(), variable.GetWriteFunction(), variable.WritedVariableToChanged, variable.GetRegisterNumber(), variable.Bit);
}

public static ModbusRequestInfo FromGroup(ModbusRequestGroup group, GlobalVariableDictionary globals)
{
return new ModbusRequestInfo(group.FirstVariable, globals, group.VariableIds).
Initialize(group.Type, group.RegisterCount, group.ReadFunction, group.WriteFunction, group.WritedVariableToChanged, group.RegisterNumber, group.Bit);
}

private ModbusRequestInfo(IModbusVariableInfo variableInfo, GlobalVariableDictionary globalVariables, IReadOnlyList<Guid> variableIds)
{
_variableInfo = variableInfo;
_globalVariables = globalVariables;
_variableIds = variableIds;
}

private ModbusRequestInfo Initialize(VariableType type, int registerCount, byte readFunc, byte writeFunc, bool writeOnChange, uint regNumber, uint bit)
{
// Long on one register gives 0x01, Float on any count or Long on two registers gives 0x02, and
// Boolean puts the bit number in the high nibble, e.g. bit 3 gives 0x30; Long on other counts and
// all other types throw NotSupportedException.
if (type == VariableType.Long && registerCount == 1)
_varTypeAndBit = 0x01;
else if (type == VariableType.Float || type == VariableType.Long && registerCount == 2)
_varTypeAndBit = 0x02;
else if (type == VariableType.Boolean)
_varTypeAndBit = (byte)(0x00 | (bit << 4));
else
throw new NotSupportedException(string.Format(Properties.Resources.TypeNotDefined, type));
_readFunction = readFunc;
_writeFunction = writeFunc;
// Bit 0 marks reading and bit 2 write-on-change, the latter set only when a write function exists;
// read 3 with write 16 on change gives 0x05.
_timer = (byte)((readFunc > 0 ? 0x01 : 0x00) | (writeFunc > 0 ? (writeOnChange ? 0x04 : 0x00) : 0x00));
// The cast keeps only the low 16 bits of the register number.
_startRegister = (ushort)regNumber;
// The quantity is the number of variable ids, not the register count, e.g. a group of four
// variables gives 4.
_quantity = (ushort)_variableIds.Count;
return this;
}

internal void Analyze(Jalmenex.ProgrammableRelay.Interfaces.ISeries200BuilderFacade builderFacade)
{
var evReg = _variableInfo.StartReadingVariableDescriptor;
if (evReg != null)
_evReadVariable = builderFacade.GetVariable(evReg.UniqueId);
var evWr = _variableInfo.StartWritingVariableDescriptor;
if (evWr != null)
_evWriteVariable = builderFacade.GetVariable(evWr.UniqueId);
var status = _variableInfo.RwStatusVariableDescriptor;
if (status != null)
_statusVariable = builderFacade.GetVariable(status.UniqueId);
_dataVariable = builderFacade.GetVariable(_variableInfo.VariableId);
// A request cannot be built without its data variable, so this fails with the variable info in the
// message.
if (_dataVariable == null)
throw new InvalidOperationException(string.Format(Properties.Resources.VariableNotDefined, _variableInfo));
// For a single-variable request, the only id is the data variable already looked up above; each
// group member is also passed to the facade.
if (_variableIds.Count == 1)
return;
foreach (var id in _variableIds)
builderFacade.GetVariable(id);
}

internal void Build(Stream stream, ref int address, ProgramCode program)
{
// Each pointer field stays 0 when its variable was not resolved in Analyze, so Analyze must run
// first.
if (_dataVariable != null)
_data = _globalVariables.GetAddressInGlobalBuffer(_dataVariable);
if (_evReadVariable != null)
_evRead = _globalVariables.GetAddressInGlobalBuffer(_evReadVariable);
if (_evWriteVariable != null)
_evWrite = _globalVariables.GetAddressInGlobalBuffer(_evWriteVariable);
if (_statusVariable != null)
_status = _globalVariables.GetAddressInGlobalBuffer(_statusVariable);
}

private byte _varTypeAndBit;

private byte _readFunction;

private byte _writeFunction;

private byte _timer;

[BingoField(BingoFieldType.Pointer)]
private int _evRead;

[BingoField(BingoFieldType.Pointer)]
private int _evWrite;

[BingoField(BingoFieldType.Pointer)]
private int _status;

[BingoField(BingoFieldType.Pointer)]
private int _data;

private ushort _quantity;

private ushort _startRegister;

[BingoIgnoreField]
private readonly GlobalVariableDictionary _globalVariables;

[BingoIgnoreField]
private readonly IModbusVariableInfo _variableInfo;

[BingoIgnoreField]
private IRealVariable _dataVariable;

[BingoIgnoreField]
private IRealVariable _evReadVariable;

[BingoIgnoreField]
private IRealVariable _evWriteVariable;

[BingoIgnoreField]
private IRealVariable _statusVariable;

[BingoIgnoreField]
private readonly IReadOnlyList<Guid> _variableIds;
}
}
