namespace Jalmenex.ProgrammableRelay {


    /// <summary>
    /// Выделяет пула памяти для памяти другого типа.
    /// </summary>
    public sealed class OtherMemoryPool : MemoryPool
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса OtherMemoryPool.
        /// </summary>
        /// <param name="storageDescription">Описание памяти устройства в терминах описания устройства.</param>
        /// <param name="addressAlignment">Выравнивание адреса при размещении данных по памяти устройства.</param>
        public OtherMemoryPool( StorageDescription storageDescription, int addressAlignment )
            : base( storageDescription, addressAlignment )
        {
        }
    }
}
