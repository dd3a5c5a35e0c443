/*
 * Base for containers that stand only for themselves. Initialize gives each one new setups (unless
 * some were already assigned), a new sync table, a new sync area list and new interpreter memory,
 * and measures the container's layout size. The Set methods then record the visualization pointer
 * and the interpreter area addresses. Subclasses place the global variables' starting address
 * through InitializeSyncTable.
 */
namespace Jalmenex.ProgrammableRelay.Series200
{
    using System;
    using System.Collections.Generic;

    using Jalmenex.ProgrammableRelay.Exceptions;
    using Jalmenex.ProgrammableRelay.Interfaces;


    public abstract class BaseVisualContainer : BaseContainer
    {
        protected int _id;
        protected int _size;
        protected ProgrammSetups _setups;
        protected SyncTable _table;
        protected InterpretatorMemory _imem;

        /// <summary>
        /// Laid out as a pointer. It holds the address given to SetAddressVisualization and stays 0
        /// until then.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        protected int _visualization;

        /// <summary>
        /// The two subclasses here both read the composite generator's global variable dictionary.
        /// One stores its starting address in the sync table and the other stores it in interpreter
        /// memory.
        /// </summary>
        public abstract void InitializeSyncTable(CompositeGenerator compositeGenerator);

        #region Implementation of IContainer

        public override ProgrammSetups Setups
        {
            get { return _setups; }
            set { _setups = value; }
        }

        public override int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        #endregion

        internal sealed override void Initialize(Generator generator)
        {
            Architecture architecture = generator.DeviceDescription.Architecture;
            // Setups assigned before Initialize are kept. Only a missing one is created.
            if (_setups == null)
                _setups = new ProgrammSetups();
            // The instruction size is stored as a byte, so only values up to 255 keep their value.
            _setups.CodeSize = (Byte)architecture.InstructionSize;
            _table = new SyncTable();
            _syncAreas = new List<SyncTableArea>();
            _imem = new InterpretatorMemory();
            // The size comes from this object's field layout for the target architecture.
            _size = Bingo.SizeOf(this, architecture);
        }

        protected internal override ISyncTable GetSyncTable()
        {
            return _table;
        }

        /// <summary>
        /// A visual container expands to itself alone. The Modbus and module containers instead
        /// yield one clone per configured entry.
        /// </summary>
        internal override IEnumerable<BaseContainer> GetRealContainers(Generator generator)
        {
            yield return this;
        }

        /// <summary>
        /// Устанавливает адрес структуры визулизации (Если она есть)
        /// </summary>
        /// <param name="address">Адрес в памяти</param>
        internal void SetAddressVisualization(int address)
        {
            _visualization = address;
        }

        internal void SetInterpretatorConstantArea(int address, UInt16 size)
        {
            _imem.SetConstantArea(address, size);
        }

        internal void SetInterpretatorInputArea(int address, UInt16 size)
        {
            _imem.SetInputArea(address, size);
        }

        internal void SetInterpretatorOutputArea(int address, UInt16 size)
        {
            _imem.SetOutputArea(address, size);
        }

        internal void SetInterpretatorTemporaryArea(int address, int size)
        {
            // The interpreter memory slot holds a 16-bit size. Anything above 65535 is reported as
            // out of memory, while 65535 itself is accepted.
            if (size > UInt16.MaxValue)
                throw new GeneratorOutOfMemoryException();
            _imem.SetTemporaryArea(address, (UInt16)size);
        }

        internal void AddSyncTableAreas(IEnumerable<SyncTableArea> areas)
        {
            _syncAreas.AddRange(areas);
        }
    }
}
