/*
 * Builds the record for one polled Modbus device. The constructor creates request infos for the
 * device variables in use. Analyze resolves the enable, status and request variables through the
 * builder facade, and Build writes the request array and fills the pointer fields with
 * global-buffer addresses. Analyze must run before Build, because Build reads the variables
 * Analyze stores.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Helper;

namespace Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures
{
internal sealed class ModbusDeviceInfo
{
public ModbusDeviceInfo(IModbusDeviceInfo deviceInfo, IVariableSource managerVariables, IGeneratorFacade generatorFacade, CompositeGenerator generator, Jalmenex.ProgrammableRelay.Series200.CreateModbusRequestService createModbusRequestService)
{
_deviceInfo = deviceInfo;
_managerGlobalVariables = generator.GlobalVariableDictionary;
_generatorFacade = generatorFacade;
// Only variables the manager reports as used get requests; grouped requests also take the
// registers-per-request count and the protocol.
var usedVariables = deviceInfo.GetModbusVariables().Where(item => managerVariables.IsUsed(item.VariableId)).ToList();
_requestInfos = _deviceInfo.UseGroupRequests ? createModbusRequestService.CreateGroupRequests(usedVariables, _deviceInfo.RegistersPerRequestCount, managerVariables, _managerGlobalVariables, _deviceInfo.GetProtocol()).ToList() : createModbusRequestService.CreateRequests(usedVariables, managerVariables, _managerGlobalVariables).ToList();
_name = new byte[16];
// PadRight never shortens, but only the first 16 characters are encoded; code page 1251 gives one
// byte per character, so the name field is exactly 16 bytes.
var name = deviceInfo.Name.PadRight(16, ' ');
System.Text.Encoding.GetEncoding(1251).GetBytes(name, 0, 16, _name, 0);
// The byte cast keeps only the low 8 bits of the request count.
_countRequest = (byte)_requestInfos.Count;
// Bit 0 is set when IsElderByteForward is false and bit 1 when IsElderRegForward is true; both
// true gives 0x02.
_modbusOptions = (byte)((_deviceInfo.IsElderByteForward? 0x00 : 0x01) | (_deviceInfo.IsElderRegForward? 0x02 : 0x00));
}

internal void Analyze(Jalmenex.ProgrammableRelay.Interfaces.ISeries200BuilderFacade builderFacade)
{
_enableVariable = _deviceInfo.GetEnablePollingRealVariable(builderFacade);
_statusVariable = _deviceInfo.GetStatusRealVariable(builderFacade);
foreach (var request in _requestInfos)
request.Analyze(builderFacade);
}

internal void Build(Stream stream, ref int address, ProgramCode program)
{
var bingo = _generatorFacade.CreateBingo(stream);
// The aligned request array is placed first and its address stored; the requests are written last,
// after each one's pointer fields are filled.
_addressRequestArray = bingo.AllocateObject(_requestInfos, ref address, _generatorFacade.Architecture.Alignment);
if (_enableVariable != null)
{
_enable = _managerGlobalVariables.GetAddressInGlobalBuffer(_enableVariable);
}
if (_statusVariable != null)
{
_statusDevice = _managerGlobalVariables.GetAddressInGlobalBuffer(_statusVariable);
}
foreach (var request in _requestInfos)
request.Build(stream, ref address, program);
bingo.Write(_requestInfos);
}

private byte[] _name;

[BingoField(BingoFieldType.Pointer)]
private int _statusDevice;

[BingoField(BingoFieldType.Pointer)]
private int _enable;

private ushort _period;

private ushort _timeout;

private byte _repeat;

private byte _modbusOptions;

private byte _addressDevice;

private byte _countRequest;

[BingoField(BingoFieldType.Pointer)]
private int _addressRequestArray;

[BingoIgnoreField]
private readonly GlobalVariableDictionary _managerGlobalVariables;

[BingoIgnoreField]
private readonly IGeneratorFacade _generatorFacade;

[BingoIgnoreField]
private readonly List<ModbusRequestInfo> _requestInfos;

[BingoIgnoreField]
private readonly IModbusDeviceInfo _deviceInfo;

[BingoIgnoreField]
private IRealVariable _enableVariable;

[BingoIgnoreField]
private IRealVariable _statusVariable;
}
}
