namespace Jalmenex.ProgrammableRelay {

    
    /// <summary>
    /// Выделяет пула памяти для Flash памяти.
    /// </summary>
    public sealed class FlashMemoryPool : MemoryPool
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса FlashMemoryPool.
        /// </summary>
        /// <param name="storageDescription">Описание памяти устройства в терминах описания устройства..</param>
        /// <param name="addressAlignment">Выравнивание адреса при размещении данных по памяти устройства.</param>
        public FlashMemoryPool( StorageDescription storageDescription, int addressAlignment )
            : base( storageDescription, addressAlignment )
        {
            // Flash pools take their address and size from the storage description; other pools
            // get them later through SetAddressPool.
            startingAddress = storageDescription.Address;
            sizePool = storageDescription.Size;
        }
    }
}
