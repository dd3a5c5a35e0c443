/*
 * Builds a memory pool for one storage area. Constant storage gets a FlashMemoryPool and every
 * other type gets an OtherMemoryPool, both using the factory's address alignment. The pool's
 * address range is set from the storage description, and any gap between its starting address and
 * its start offset is reserved so that allocations begin after that gap.
 */
namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Создатель пула памяти
    /// </summary>
    public sealed class MemoryPoolFactory
    {
        private readonly int _addressAlignment;

        /// <summary>
        /// Создатель пула памяти
        /// </summary>
        public MemoryPoolFactory(int addressAlignment)
        {
            _addressAlignment = addressAlignment;
        }

        internal MemoryPool Create(StorageDescription storageDescription)
        {
            MemoryPool result;
            if (storageDescription.StorageType == StorageType.Constant)
            {
                result = new FlashMemoryPool(storageDescription, _addressAlignment);
            }
            else
            {
                result = new OtherMemoryPool(storageDescription, _addressAlignment);
            }

            result.SetAddressPool(storageDescription.Address, storageDescription.Size);
           
            // SetAddressPool must run before this line, because it establishes both addresses. For
            // example, a start offset of 0x110 with a starting address of 0x100 reserves 0x10. No
            // reservation is made when the difference is zero or negative.
            var excessAllocatedFromFlash = result.StartAddressOffset - result.StartingAddress;
            if(excessAllocatedFromFlash > 0)
                result.ReserveBlock(excessAllocatedFromFlash);

            return result;
        }
    }
}
