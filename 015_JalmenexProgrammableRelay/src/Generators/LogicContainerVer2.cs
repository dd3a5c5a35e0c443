/*
 * Single logic container that, when initialized for a generator, registers one RAM allocation
 * callback per storage area the architecture lists and records each area's bounds in its sync
 * table and in the interpreter memory map. Input, output, retain and temporal areas are handled;
 * other storage types are skipped, and the constant area is recorded later, when the generator
 * logic raises ConstantAreaInitialized. The program descriptor can be assigned once and must be
 * set before it is read.
 */
using System;
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Series200;
using Jalmenex.ProgrammableRelay.Structures;

namespace Jalmenex.ProgrammableRelay.Generators
{
public sealed class LogicContainerVer2 : BaseContainer, ILogicContainer
{
private int _id;

private int _size;

public override int Id
{
get
{
return _id;
}
set
{
_id = value;
}
}

public override ProgrammSetups Setups
{
get
{
return _setups;
}
set
{
_setups = value;
}
}

protected internal override ISyncTable GetSyncTable()
{
return _table;
}

internal override void Initialize(Generator generator)
{
var arch = generator.DeviceDescription.Architecture;
var compo = (CompositeGenerator)generator;
var logicGenerator = compo.GeneratorLogic;
_setups = new ProgrammSetups
{
CodeSize = (byte)arch.InstructionSize,
};
_imem = new InterpretatorMemory();
_table = new SyncTableVer2();
_syncAreas = new List<SyncTableArea>();
var outputMemoryPool = generator.GetMemoryPool(StorageType.Output);
var memManager = compo.GetManagerRam();
// The constant area's size is known only once the logic finishes it, so this event handles it
// instead of an allocation callback.
compo.GeneratorLogic.ConstantAreaInitialized += OnConstantAreaInitialized;
foreach (var storage in arch.StorageDescriptions)
{
var sType = storage.StorageType;
switch (sType)
{
case StorageType.Input:
// Input always starts at address 0 whatever address is passed in; the callback returns the aligned
// address after the input block.
memManager.AddFuncAllocateRam(_ =>
{
var mpInput = generator.GetMemoryPool(StorageType.Input);
var iS = mpInput.GetReservedSize();
mpInput.SetAddressPool(0, iS);
// The (ushort) casts keep only the low 16 bits, so area sizes above 65535 wrap in the interpreter
// memory map.
_imem.SetInputArea(0, (ushort)iS);
_table.AddressInput = mpInput.StartingAddress;
_table.InSize = iS;
return memManager.GetNextAlignedAddress(0, iS);
});
break;
case StorageType.Output:
memManager.AddFuncAllocateRam(address =>
{
var oS = outputMemoryPool.GetReservedSize();
outputMemoryPool.SetAddressPool(address, oS);
var a = outputMemoryPool.StartingAddress;
_table.AddressOutput = a;
_table.OutSize = oS;
_imem.SetOutputArea(a, (ushort)oS);
return memManager.GetNextAlignedAddress(address, oS);
});
break;
case StorageType.Retain:
memManager.AddFuncAllocateRam(address =>
{
var iS = generator.GetMemoryPool(StorageType.Retain)
.GetReservedSize();
_imem.SetRetainArea(address, (ushort)iS);
return memManager.GetNextAlignedAddress(address, iS);
});
break;
case StorageType.Temporal:
memManager.AddFuncAllocateRam(address =>
{
var temporalSize = logicGenerator.GetUsedRam();
_imem.SetTemporaryArea(address, (ushort)temporalSize);
generator.GetMemoryPool(StorageType.Temporal).SetAddressPool(address, temporalSize);
// An empty temporal area leaves the address unchanged instead of aligning it.
if (temporalSize > 0)
address = memManager.GetNextAlignedAddress(address, temporalSize);
return address;
});
break;
}
}
}

internal override IEnumerable<BaseContainer> GetRealContainers(Generator generator)
{
yield return this;
}

public ProgramDescriptor ProgramDescriptor
{
get
{
// Reading before assignment throws; the setter accepts only one non-null value.
return _prg ?? throw new InvalidOperationException();
}
set
{
if (_prg != null)
throw new InvalidOperationException();
_prg = value ?? throw new ArgumentNullException(nameof(value));
}
}

public int GetOffsetToSize(Architecture architecture)
{
return Bingo.OffsetOf(this, nameof(_size), architecture);
}

private void OnConstantAreaInitialized(object sender, EventArgs e)
{
if (!(sender is Generator generator))
return;
var memPool = generator.GetMemoryPool(StorageType.Constant);
var size = memPool.GetReservedSize();
_imem.SetConstantArea(memPool.StartingAddress, (ushort)size);
}

private ProgrammSetups _setups;

private SyncTableVer2 _table;

private InterpretatorMemory _imem;

private ProgramDescriptor _prg;
}
}
