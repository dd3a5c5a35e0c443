/*
 * Plans and fills one region of device memory for a program's variables and data blocks. Callers
 * first reserve space: ReserveVariable counts 1-, 2- and 4-byte values, and ReserveBlock* adds
 * block bytes. InitializeAlloc then creates the backing arrays, Allocate and AllocateMemoryBlock
 * hand out addresses, Store writes values and GetBytes reads the variable area back. Addresses
 * follow one layout from StartingAddress plus StartAddressOffset: all 4-byte values, then 2-byte,
 * then 1-byte, then blocks. Running past the size raises an OutOfMemoryEvent through DomainEvents
 * instead of throwing here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Jalmenex.ProgrammableRelay.Events;
using Jalmenex.ProgrammableRelay.Exceptions;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Базовый класс для памяти устройства.
    /// </summary>
    public abstract class MemoryPool
    {
        #region Fields

        /// <summary>
        /// Полное количество переменных размером с байт, зарезервированных в пуле.
        /// </summary>
        protected internal int byteReserved;

        /// <summary>
        /// Полное количество переменных размером с ushort, зарезервированных в пуле.
        /// </summary>
        protected internal int uintReserved;

        /// <summary>
        /// Полное количество переменных размером со слово, зарезервированных в пуле.
        /// </summary>
        protected internal int longReserved;

        /// <summary>
        /// Размер памяти, зарезервированной под блоки данных.
        /// </summary>
        protected int pressureReserved;

        /// <summary>
        /// The description supplies StorageType, the Reversed flag and the initial offset; the
        /// alignment is the byte multiple used for padding and for checking SetAddressPool
        /// addresses.
        /// </summary>
        private readonly StorageDescription _storageDescription;
        private readonly int _addressAlignment;

        /// <summary>
        /// Allocated counters count elements handed out by Allocate, which compares each with its
        /// reserved counterpart.
        /// </summary>
        private int byteAllocated;
        private int uintAllocated;
        private int longAllocated;
        /// <summary>
        /// Backing stores for Store; InitializeAlloc creates each only when its reserved count is
        /// nonzero, so otherwise it stays null.
        /// </summary>
        private byte[] byteArray;
        private ushort[] uintArray;
        private int[] longArray;
        /// <summary>
        /// Bytes already given to memory blocks, padding included; the next block is placed after
        /// them.
        /// </summary>
        private int _allocatedMemoryBlockSize;
        private int _startAddressOffset;
        /// <summary>
        /// A negative sizePool means an unbounded pool, reported as int.MaxValue by Size and
        /// GetAvailableMemorySize.
        /// </summary>
        protected int startingAddress;
        protected int sizePool;

        #endregion Fields

        /// <summary>
        /// Смещение начального адреса выделяемой памяти.
        /// </summary>
        public int StartAddressOffset => this._startAddressOffset;

        /// <summary>
        /// Размер пула в байтах. <see cref="Int32.MaxValue"/> означает, что размер пула равен бесконечности.
        /// </summary>
        public int Size => (sizePool >= 0) ? sizePool : int.MaxValue;

        /// <summary>
        /// Начальный адрес пула.
        /// </summary>
        public int StartingAddress => startingAddress;

        /// <summary>
        /// Тип памяти.
        /// </summary>
        public StorageType StorageType => this._storageDescription.StorageType;

        /// <summary>
        /// Rejects a negative alignment, then adds the padding that Bingo.GetPadding returns for
        /// the description's start offset and this alignment.
        /// </summary>
        internal MemoryPool( StorageDescription storageDescription, int addressAlignment )
        {
            if ( addressAlignment < 0 )
            {
                throw new ArgumentOutOfRangeException( "addressAlignment" );
            }

            this._storageDescription = storageDescription;
            this._addressAlignment = addressAlignment;
            this._startAddressOffset = storageDescription.StartAddressOffset +
                                       Bingo.GetPadding( storageDescription.StartAddressOffset, addressAlignment );
        }

        /// <summary>
        /// Устанавливает заданный начальный адрес и размер пула.
        /// </summary>
        /// <param name="address">Адрес.</param>
        /// <param name="size">Размер.</param>
        internal void SetAddressPool( int address, int size )
        {
            // The new address must be a multiple of the alignment: with alignment 4, 0x102 fails
            // and 0x104 is accepted.
            if ( (address % this._addressAlignment) != 0 )
            {
                throw new MemoryPoolException( Resources.String30 );
            }

            this.startingAddress = address;
            this.sizePool        = size;
        }

        internal bool IsAutoAllocatedAddress()
        {
            return this.startingAddress == 0;
        }

        /// <summary>
        /// Резервирует память для переменной.
        /// </summary>
        internal void ReserveVariable( VariableTemplate variableTemplate )
        {
            // Reservation counts elements, not bytes: an array template reserves one slot per
            // element in the size class of its element type.
            int size = Architecture.SizeOf( variableTemplate.ValueType );

            int elementCount = variableTemplate is VariableArrayTemplate ? ( (VariableArrayTemplate) variableTemplate ).Elements.Count : 1;

            // When the request exceeds what is left, the event is raised, but the counters below
            // are still increased.
            if ( ( size * elementCount ) > this.GetAvailableMemorySize() )
            {
                General.DomainEvents.RaiseWithDeferredCreation( 
                    () => new OutOfMemoryEvent( Resources.VariableOutOfMemory ) );
            }

            switch ( size )
            {
                case 1: this.byteReserved += elementCount; break;
                case 2: this.uintReserved += elementCount; break;
                case 4: this.longReserved += elementCount; break;
                // Only sizes 1, 2 and 4 have an area; any other size throws.
                default: throw new UnsupportedSizeException();
            }
        }

        internal void ReserveBlock( int size )
        {
            this.EnforceBlockReservationInvariants( size );
            this.pressureReserved += size;
        }

        internal void ReserveBlockWithAlignment( int size )
        {
            this.EnforceBlockReservationInvariants( size );
            // Unlike ReserveBlock, first adds the padding Bingo.GetPadding returns for the bytes
            // already reserved, the block size and the alignment.
            this.pressureReserved += Bingo.GetPadding(this.pressureReserved, size, this._addressAlignment) + size;
        }

        internal void AddToStartAddressOffset( int value )
        {
            // Only non-negative amounts are accepted, so this method never moves the offset down.
            if ( value < 0 )
            {
                throw new ArgumentOutOfRangeException( "value" );
            }

            this._startAddressOffset += value;
        }

        internal void InitializeAlloc()
        {
            // For reversed storage the variable area is placed so it ends at the current offset: 1
            // int, 1 ushort and 2 bytes move the offset down by 4+2+2 = 8. This must run before
            // any Allocate, because every address and Store index uses the offset.
            if ( this._storageDescription.Reversed )
            {
                this._startAddressOffset -= this.longReserved * 4 + this.uintReserved * 2 + this.byteReserved;
            }

            if ( this.byteReserved != 0 )
            {
                this.byteArray = new byte[ this.byteReserved ];
            }

            if ( this.uintReserved != 0 )
            {
                this.uintArray = new ushort[ this.uintReserved ];
            }

            if ( this.longReserved != 0 )
            {
                this.longArray = new int[this.longReserved];
            }
        }

        /// <summary>
        /// Выделяет память для переменной.
        /// </summary>
        internal void Allocate( BaseVariable variable )
        {
            // Arrays advance the counter by their element count, scalars by one.
            int GetElementCount( VariableTemplate template )
            {
                return template is VariableArrayTemplate ? ( (VariableArrayTemplate)template ).Elements.Count : 1;
            }

            int size = Architecture.SizeOf( variable.Template.ValueType );

            switch ( size )
            {
                case 4:
                {

                    // Exhaustion is detected only when the counter equals the reservation exactly;
                    // the event is raised and an address is still assigned.
                    if ( this.longAllocated == this.longReserved )
                    {
                        General.DomainEvents.RaiseWithDeferredCreation( 
                            () => new OutOfMemoryEvent( Resources.MemoryMustBeReservedBeforeAllocation ) );
                    }

                    // With start 0x100, offset 0 and two ints already allocated, this variable
                    // gets address 0x108.
                    variable.Address = this.startingAddress +
                                       this._startAddressOffset +
                                       this.longAllocated * 4;

                    this.longAllocated += GetElementCount( variable.Template );

                    break;
                }

                case 2:
                {
                    if ( this.uintAllocated == this.uintReserved )
                    {
                        General.DomainEvents.RaiseWithDeferredCreation( 
                            () => new OutOfMemoryEvent( Resources.MemoryMustBeReservedBeforeAllocation ) );
                    }

                    // 2-byte values follow the whole reserved 4-byte area: with start 0x100,
                    // offset 0, 2 ints reserved and one ushort allocated, the address is 0x100+8+2
                    // = 0x10A.
                    variable.Address = this.startingAddress +
                                       this._startAddressOffset +
                                       this.longReserved * 4 +
                                       this.uintAllocated * 2;

                    this.uintAllocated += GetElementCount( variable.Template );

                    break;
                }

                case 1:
                {
                    if ( this.byteAllocated == this.byteReserved )
                    {
                        General.DomainEvents.RaiseWithDeferredCreation( 
                            () => new OutOfMemoryEvent( Resources.MemoryMustBeReservedBeforeAllocation ) );
                    }

                    // Bytes follow both wider areas, so their addresses depend on the reserved
                    // counts of those areas, not the allocated ones.
                    variable.Address = this.startingAddress +
                                       this._startAddressOffset +
                                       this.longReserved * 4 +
                                       this.uintReserved * 2 +
                                       this.byteAllocated;

                    this.byteAllocated += GetElementCount( variable.Template );

                    break;
                }

                default:
                    throw new UnsupportedSizeException();
            }
        }

        internal MemoryBlock AllocateMemoryBlock( int blockSize )
        {
            // Blocks start after the reserved variable area and after every earlier block. The
            // padding is added both to this block's address and to the running total, so the next
            // block starts after it.
            int blockAddress = startingAddress + this._startAddressOffset + this.longReserved * 4 +
                               this.uintReserved * 2 + this.byteReserved + this._allocatedMemoryBlockSize;
            int alignment = Bingo.GetPadding( blockAddress, blockSize, this._addressAlignment );
            MemoryBlock
                memoryBlock = new MemoryBlock( blockAddress + alignment,
                                blockSize );
            this._allocatedMemoryBlockSize += alignment + blockSize;

            return memoryBlock;
        }

        /// <summary>
        /// Сохраняет 32-битное значение в память.
        /// </summary>
        internal void Store( int address, int value )
        {
            // Reverses the Allocate layout, so an int at start+offset+8 lands in longArray[2]; the
            // array must already exist from InitializeAlloc.
            int offset = ( address - ( this.startingAddress + this._startAddressOffset ) ) / 4;
            this.longArray[offset] = value;
        }

        /// <summary>
        /// Сохраняет 16-битное значение в память.
        /// </summary>
        internal void Store( int address, ushort value )
        {
            // The index is measured from the end of the 4-byte area: address 0x10A with start
            // 0x100, offset 0 and 2 ints reserved gives (0x10A-0x108)/2 = 1.
            int offset = ( address - (this.startingAddress + this._startAddressOffset + this.longReserved * 4) ) / 2;
            this.uintArray[offset] = value;
        }

        /// <summary>
        /// Сохраняет 8-битное значение в память.
        /// </summary>
        internal void Store( int address, byte value )
        {
            // The byte index is measured from the end of both the 4-byte and the 2-byte areas.
            int offset = address - (this.startingAddress + this._startAddressOffset + this.longReserved * 4 + this.uintReserved * 2);
            this.byteArray[offset] = value;
        }

        /// <summary>
        /// Сохраняет Single значение в память.
        /// </summary>
        internal void Store( int address, float value )
        {
            // The float's bits are reinterpreted as an int, so floats live in the 4-byte area and
            // share its addresses.
            byte[] intArray = BitConverter.GetBytes( value );
            this.Store( address, BitConverter.ToInt32( intArray, 0 ) );
        }

        /// <summary>
        /// Возвращает полный размер необходимой памяти.
        /// </summary>
        internal int GetReservedSize()
        {
            // Includes block reservations, so the available size accounts for both variables and
            // blocks.
            return ( this.longReserved * 4 + this.uintReserved * 2 + this.byteReserved + this.pressureReserved );
        }

        /// <summary>
        /// Возвращает полный размер выделенной памяти.
        /// </summary>
        private int GetAllocatedSize()
        {
            // Counts variables only, not memory blocks; it sizes the GetBytes result.
            return ( this.longAllocated * 4 + this.uintAllocated * 2 + this.byteAllocated );
        }

        /// <summary>
        /// Возвращает количество байтов памяти, которое могут зарезервировать объекты в текущем пуле.
        /// </summary>
        /// <returns>Размер пула доступной памяти в байтах.</returns>
        internal int GetAvailableMemorySize()
        {
            // Unbounded pools always report int.MaxValue, so the out-of-memory checks never fire
            // for them.
            return ( this.sizePool >= 0 ) ? this.sizePool - this.GetReservedSize() : int.MaxValue;
        }

        /// <summary>
        /// Извлекает данные, хранимые в памяти пула.
        /// </summary>
        internal byte[] GetBytes()
        {
            byte[] result = new byte[this.GetAllocatedSize()];
            int resultIndex = 0;

            // Writes the areas in address order: ints, then ushorts, then bytes, each in
            // BitConverter's host byte order. An area is skipped when nothing was reserved in it.
            if ( this.longReserved > 0 )
            {
                foreach ( int i in this.longArray )
                {
                    byte[] intArray = BitConverter.GetBytes( i );
                    Array.ConstrainedCopy( intArray, 0, result, resultIndex, intArray.Length );
                    resultIndex += 4;
                }
            }

            if ( this.uintReserved > 0 )
            {
                foreach ( ushort ui in this.uintArray )
                {
                    byte[] uintArray = BitConverter.GetBytes( ui );
                    Array.ConstrainedCopy( uintArray, 0, result, resultIndex, uintArray.Length );
                    resultIndex += 2;
                }
            }

            if ( this.byteReserved > 0 )
            {
                foreach ( byte b in this.byteArray )
                {
                    Array.ConstrainedCopy( new[] {b}, 0, result, resultIndex, 1 );
                    resultIndex++;
                }
            }

            return result;
        }

        public override string ToString()
        {
            // The address is printed as hexadecimal, padded to at least four digits.
            return $"StorageType={this._storageDescription.StorageType}, Address=0x{this.startingAddress:X4}, StartAddressOffset={this._startAddressOffset}, Size={this.sizePool}";
        }

        [SuppressMessage( "Microsoft.Contracts", "CC1051:DontAssertInContractClass" )]
        private void EnforceBlockReservationInvariants( int size )
        {
            // A negative size throws. A size over the remaining space raises an event built from
            // the pool's storage type and then returns normally, so the caller still reserves it.
            if ( size < 0 )
            {
                throw new MemoryPoolException();
            }

            if ( size > this.GetAvailableMemorySize() )
            {
                General.DomainEvents.RaiseWithDeferredCreation(
                    () => OutOfMemoryEvent.FromStorageType( this.StorageType ) );
            }
        }
    }
}
