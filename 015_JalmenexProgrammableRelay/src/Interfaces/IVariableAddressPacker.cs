/*
 * Packs an address and storage type into one int; UnpackAddress recovers the address.
 */
namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public interface IVariableAddressPacker
    {
        int PackAddress(int address, StorageType storageType);
        
        int UnpackAddress(int data);
    }
}
