/*
 * Identity address packer: packing ignores the storage type and unpacking returns the value
 * unchanged.
 */
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.Helper
{
internal sealed class DefaultAddressPacker : IVariableAddressPacker
{
public int PackAddress(int address, StorageType storageType)
{
return address;
}

public int UnpackAddress(int data)
{
return data;
}
}
}
