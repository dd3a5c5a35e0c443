namespace Jalmenex.ProgrammableRelay {
    using System;

    /// <summary>
    /// Блок памяти, выделенный в пуле памяти устройства.
    /// </summary>
    public sealed class MemoryBlock : General.ValueObject<MemoryBlock>
    {
        /// <summary>
        /// Адрес начала блока данных.
        /// <value>
        /// Возвращает адрес начала блока данных.
        /// </value>
        /// </summary>
        public int Address { get; }

        /// <summary>
        /// Размер блока
        /// <value>
        /// Возвращает размер блока.
        /// </value>
        /// </summary>
        public int Size { get; }

        /// <summary>
        /// Инициализирует новый экземпляр класса MemoryBlock.
        /// </summary>
        /// <param name="address">Начальный адрес блока.</param>
        /// <param name="size">Размер блока.</param>
        public MemoryBlock( int address, int size )
        {
            // Address and size are validated separately; zero is a legal size, so an empty block
            // at any non-negative address is allowed.
            if ( address < 0 )
            {
                throw new ArgumentOutOfRangeException( "address" );
            }

            if ( size < 0 )
            {
                throw new ArgumentException(  "size" );
            }

            this.Address = address;
            this.Size    = size;
        }

        #region ValueObject<MemoryBlock> Members

        /// <summary>
        /// Переопределение метода, возвращающего список atributes, учавствующий в сравнении экземпляров класса
        /// MemoryBlock.
        /// </summary>
        /// <returns></returns>
        protected override System.Collections.Generic.IEnumerable<object> GetEqualityAttributes()
        {
            // Equality and hashing use exactly these two values, so two blocks with the same
            // address and size compare equal whatever created them.
            yield return this.Address;
            yield return this.Size;

            yield break;
        }

        /// <summary>
        /// Переопределенный метод ToString.
        /// </summary>
        /// <returns>Возвращает строкове представление экземпляра класса
        /// MemoryBlock.</returns>
        public override string ToString()
        {
            return string.Format( "{0} [{1}={2}, {3}={4}]",
                                  typeof( MemoryBlock ).Name,
                                  "Address",
                                  this.Address,
                                  "Size",
                                  this.Size );
        }

        #endregion
    }
}
