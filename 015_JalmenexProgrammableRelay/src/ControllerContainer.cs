/*
 * Base type for controller containers: subclasses supply the sync table, setups and real-container
 * list. The base keeps the sync areas and the tree position in fields that Bingo skips when laying
 * out the object.
 */
using System;
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Контейнер, который содержит данные для любого контроллера.
    /// </summary>
    public abstract class BaseContainer
    {
        /// <summary>
        /// BingoIgnoreField keeps this bookkeeping out of the binary layout that Bingo computes and
        /// writes.
        /// </summary>
        [BingoIgnoreField]
        protected List<SyncTableArea> _syncAreas;

        [BingoIgnoreField]
        protected int _number;

        /// <summary>
        /// Номер контроллера в сети.
        /// </summary>
        public abstract int Id { get; set; }

        public abstract ProgrammSetups Setups { get; set; }

        protected internal abstract ISyncTable GetSyncTable();
        internal abstract void Initialize(Generator generator);
        internal abstract IEnumerable<BaseContainer> GetRealContainers(Generator generator);

        /// <summary>
        /// Местоположение контроллера в дереве устройств.
        /// </summary>
        public int Number { get { return _number; } set { _number = value; } }

        protected BaseContainer()
        {
            _syncAreas = new List<SyncTableArea>();
        }

        internal IList<SyncTableArea> GetSyncAreas()
        {
            return _syncAreas;
        }

        /// <summary>
        /// Throws InvalidOperationException when the subclass supplies no sync table; otherwise
        /// that table is built from this container's areas, with the Bingo instance and address
        /// passed by reference.
        /// </summary>
        public void BuildSyncTable(Bingo bingo, ref int address)
        {
            (GetSyncTable() ?? throw new InvalidOperationException())
                .Build(_syncAreas, bingo, ref address);
        }

        /// <summary>
        /// Adds the Retain pool's reserved size to the NetInput pool's full size; a pool the
        /// generator does not return adds 0.
        /// </summary>
        protected internal static int GetRetainSyncTableAreaSize(Generator generator)
        {
            int size = 0;
            MemoryPool memory = generator.GetMemoryPool(StorageType.Retain);
            if (memory != null) { size += memory.GetReservedSize(); }
            memory = generator.GetMemoryPool(StorageType.NetInput);
            if (memory != null) { size += memory.Size; }
            return size;
        }
    }

    /// <summary>
    /// Массив контроллеров.
    /// </summary>
    [Serializable]
    public sealed class ContainerArray
    {
        private BaseContainer[] containers;

        /// <summary>
        /// Список дочерних контроллеров или виртуальных сетей.
        /// </summary>
        public BaseContainer[] Containers { get { return containers; } set { containers = value; } }

        /// <summary>
        /// Количество элементов в массиве контроллеров.
        /// </summary>
        public int Count { get { return containers.Length; } }
    }
}
