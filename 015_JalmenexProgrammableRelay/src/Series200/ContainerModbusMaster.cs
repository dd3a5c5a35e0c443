/*
 * Template container for Modbus master channels. GetRealContainers clones it once per entry the
 * generator reports, giving each clone a slot number and an id counting up from 0x1000. Clone
 * keeps the scalar fields and copies the setups, but gives every clone its own sync table, sync
 * area list and interpreter memory. Setups must be present before Initialize. The temporary area
 * and the master Modbus pointer are filled in through the Set methods.
 */
namespace Jalmenex.ProgrammableRelay.Series200
{
    using System;
    using System.Collections.Generic;

    using Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures;
    using Jalmenex.ProgrammableRelay.Properties;
    using Jalmenex.ProgrammableRelay.Interfaces;

    public sealed class ContainerModbusMaster : BaseContainer, ICloneable
    {
        private int _id;
        private int _size;
        private ProgrammSetups _setups;
        private SyncTable _table;
        private InterpretatorMemory _imem;
        private uint _slotNumber;

        /// <summary>
        /// Pointer field holding the address passed to SetMasterModbusAddress.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        private int _masterModbus;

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

        internal uint SlotNumber
        {
            get { return _slotNumber; }
            set { _slotNumber = value; }
        }

        #endregion


        internal override void Initialize(Generator generator)
        {
            Architecture architecture = generator.DeviceDescription.Architecture;
            // Unlike the other containers, this one creates no default setups, so Setups must be
            // assigned before Initialize.
            _setups.CodeSize = (byte)architecture.InstructionSize;
            _table = new SyncTable();
            _syncAreas = new List<SyncTableArea>();
            _imem = new InterpretatorMemory();
            _size = Bingo.SizeOf(this, architecture);
        }

        internal override IEnumerable<BaseContainer> GetRealContainers(Generator generator)
        {
            IMasterModbusCollection masterModbus = generator as IMasterModbusCollection;
            // A generator without a Modbus master collection yields no containers at all.
            if (masterModbus != null)
            {
                int id = 0x1000;
                foreach (MasterModbusInfo modbusInfo in masterModbus.GetMasterModbusCollection())
                {
                    ContainerModbusMaster container = (ContainerModbusMaster)Clone();
                    // The slot number goes through a byte cast, so only the low eight bits
                    // survive. For example, slot 300 becomes 44.
                    container._slotNumber = (byte)modbusInfo.SlotNumber;
                    // Ids run from 0x1000 to 0x1FFF, so up to 4096 entries get containers. The
                    // check runs after cloning, and the 4097th entry throws instead of taking
                    // 0x2000, where the module container ids begin.
                    if (id > 0x1FFF)
                        throw new ProgrammableRelayException(Resources.String49);
                    container.Id = id++;
                    yield return container;
                }
            }
        }

        internal void SetMasterModbusAddress(int address)
        {
            _masterModbus = address;
        }

        internal void SetAddressTemporaryArea(int address, UInt16 size)
        {
            _imem.SetTemporaryArea(address, size);
        }

        #region Implementation of ICloneable

        public object Clone()
        {
            // MemberwiseClone copies the id, size, slot number and master Modbus pointer by value.
            // The setups are cloned separately so that clones never share one instance. The table,
            // sync area list and interpreter memory are new for every clone.
            ContainerModbusMaster result = (ContainerModbusMaster)MemberwiseClone();
            result._setups = (ProgrammSetups)_setups.Clone();
            result._table = new SyncTable();
            result._syncAreas = new List<SyncTableArea>();
            result._imem = new InterpretatorMemory();

            return result;
        }

        #endregion

        protected internal override ISyncTable GetSyncTable()
        {
            return _table;
        }
    }
}
