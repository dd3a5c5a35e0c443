/*
 * Packs an address into its low 29 bits and a storage-area number into the top three bits.
 */
using System;
using Jalmenex.ProgrammableRelay.Exceptions;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.Helper
{
internal sealed class VariableAddressPackerVer2 : IVariableAddressPacker
{
public int PackAddress(int address, StorageType storageType)
{
// Addresses above 0x1FFFFFFF do not fit in 29 bits and raise GeneratorOutOfMemoryException.
if (address > AreaAddressMask)
throw new GeneratorOutOfMemoryException();
// Example: address 0x100 in Retain (area 3) packs to 0x60000100; Constant (area 4) sets the sign
// bit, so its packed values are negative.
return address & AreaAddressMask | (ConvertToAreaNumber(storageType) << AreaIndexShift);
}

public int UnpackAddress(int data)
{
return data & AreaAddressMask;
}

private static int ConvertToAreaNumber(StorageType storageType)
{
switch (storageType)
{
case StorageType.Input:
case StorageType.NetInput:
return 0;
case StorageType.Output:
case StorageType.NetOutput:
return 1;
case StorageType.Temporal:
return 2;
case StorageType.Retain:
return 3;
case StorageType.Constant:
return 4;
default:
throw new NotSupportedException();
}
}

private const int AreaAddressMask = 0x1FFFFFFF;

private const int AreaIndexShift = 29;
}
}
