namespace Jalmenex.ProgrammableRelay.Interfaces
{
    /// <summary>
    /// Распаковщик адресов для дескриптора
    /// </summary>
    public interface IDescriptorAddressPacker
    {
        /// <summary>
        /// Unpacking gives back the plain address, not the storage area.
        /// </summary>
        int PackAddress(int address, StorageType storageType);
        int UnpackAddress(int data);
    }
}
