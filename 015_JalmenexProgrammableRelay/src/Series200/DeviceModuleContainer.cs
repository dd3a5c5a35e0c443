/*
 * Template container for extension modules. GetRealContainers turns it into one clone per module
 * the generator reports, with ids counting up from 0x2000. For each clone it registers two memory
 * manager callbacks, which place the module's exchange buffers and write the clone's sync table.
 * It also registers a VariablesAllocated handler that builds the clone's sync areas from the
 * module's output variables. The module info and parameter pointers start at -1 and accept one
 * assignment each.
 */
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.Series200
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Jalmenex.ProgrammableRelay.Helper;
    using Jalmenex.ProgrammableRelay.Interfaces;
    using Jalmenex.ProgrammableRelay.LowLevelStructures;

    public sealed class DeviceModuleContainer : BaseContainer, ICloneable
    {
        [BingoIgnoreField]
        private ExtensionModuleInfo _moduleInfoFacade;

        /// <summary>
        /// -1 marks the address as not yet assigned.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        private int _moduleInfoAddress = -1;

        [BingoField(BingoFieldType.Pointer)]
        private int _modulePrm = -1;

        private int _id;
        private int _size;
        private ProgrammSetups _setups;
        private SyncTable _table;
        private InterpretatorMemory _imem;

        public ExtensionModuleInfo ModuleInfoFacade
        {
            get { return _moduleInfoFacade; }
        }

        internal int ModuleInfoAddress
        {
            get { return _moduleInfoAddress; }
            set
            {
                // Write-once: after a real address is stored, setting it again throws
                // InvalidOperationException.
                if (_moduleInfoAddress != -1)
                    throw new InvalidOperationException();
                _moduleInfoAddress = value;
            }
        }

        internal int ModulePrmAddress
        {
            get { return _modulePrm; }
            set
            {
                if (_modulePrm != -1)
                    throw new InvalidOperationException();
                _modulePrm = value;
            }
        }

        public DeviceModuleContainer()
        {
        }

        /// <summary>
        /// Field initializers still run in this constructor, so the clone's module info and
        /// parameter pointers are back at -1. The module facade and sync area list are not copied
        /// from the source.
        /// </summary>
        private DeviceModuleContainer(DeviceModuleContainer other)
        {
            _id = other._id;
            _size = other._size;

            // При клонирование от копирут лишь неколько полей.
            // остальные генерируются заново.
            _setups = new ProgrammSetups();
            _table = new SyncTable();
            _imem = new InterpretatorMemory();
        }

        #region Implementation of IContainer

        protected internal override ISyncTable GetSyncTable()
        {
            return _table;
        }

        public override ProgrammSetups Setups
        {
            get { return _setups; }
            set { _setups = value; }
        }

        internal InterpretatorMemory Imem
        {
            get { return _imem; }
        }

        public override int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        #endregion

        #region Implementation of ICloneable

        public object Clone()
        {
            return new DeviceModuleContainer(this);
        }

        #endregion

        internal override void Initialize(Generator generator)
        {
            Architecture architecture = generator.DeviceDescription.Architecture;
            // Existing setups are kept. A missing one gets priority 0 and period 0.
            if (_setups == null)
                _setups = new ProgrammSetups { Period = 0, Priority = 0 };
            _setups.CodeSize = (byte)architecture.InstructionSize;
            // The table and interpreter memory are replaced with new instances, so nothing stored
            // in the previous ones stays with this container.
            _table = new SyncTable();
            _imem = new InterpretatorMemory();
            _size = Bingo.SizeOf(this, architecture);
        }

        internal override IEnumerable<BaseContainer> GetRealContainers(Generator generator)
        {
            // The generator must be a CompositeGenerator, or this cast throws. Because this method
            // is an iterator, the cast runs on the first request for an item, not at the call.
            BaseMemoryManager managerRam = ((CompositeGenerator)generator).GetManagerRam();

            if (generator is IDeviceModuleCollection)
            {
                int id = 0x2000;

                foreach (ExtensionModuleInfo facade in ((IDeviceModuleCollection)generator).GetDeviceModules())
                {
                    // Ids run from 0x2000 to 0x2FFF, so at most 4096 modules get containers. The
                    // 4097th module throws before it is cloned.
                    if (id > 0x2FFF)
                        throw new ProgrammableRelayException(Resources.OutputNumberIsWrong);
                    DeviceModuleContainer clone = (DeviceModuleContainer)Clone();
                    clone.Id = id++;
                    // необходимо добавить ссылку в на описание модуля в контейнер,
                    // который будет создан и связывания создается чуть позже, когда будут известны номера структур.
                    clone._moduleInfoFacade = facade;
                    // The lines after this yield run only when the caller asks for the next item.
                    // The sequence must therefore be enumerated past each clone for that clone to
                    // get its handler and memory reservation.
                    yield return clone;

                    // The handler captures a per-iteration copy of the facade. When the generator
                    // raises VariablesAllocated, it converts that module's output variables into
                    // sync areas.
                    ExtensionModuleInfo moduleInfoFacade = facade;
                    generator.VariablesAllocated += (a, d) => clone._syncAreas.AddRange(CreateSyncTableAreas((CompositeGenerator)generator, moduleInfoFacade));
                    // The callbacks capture clone._table, so the addresses and sizes they write
                    // end up in this clone's sync table.
                    ReserveMemory(managerRam, facade, clone._table);
                }
            }
        }

        /// <summary>
        /// Выделяет память для обмена с модулем и строит карту обмена с интерпретатором.
        /// </summary>
        /// <param name="managerRam"></param>
        /// <param name="facade"></param>
        /// <param name="table"></param>
        private static void ReserveMemory(BaseMemoryManager managerRam, ExtensionModuleInfo facade, SyncTable table)
        {
            if (facade == null)
                throw new ArgumentNullException("facade");
            if (table == null)
                throw new ArgumentNullException("table");
            if (managerRam == null)
                throw new ArgumentNullException("managerRam");

            // The sizes are crossed over. The interpreter input area takes the size of the
            // module's Output storage, while the output area and the global buffer take the size
            // of its Input storage. First throws if either storage kind is missing.
            List<StorageDescription> descriptions = facade.Description.Architecture.StorageDescriptions;
            int inputAreaSize = descriptions.First(item => item.StorageType == StorageType.Output).Size;
            int outputAreaSize = descriptions.First(item => item.StorageType == StorageType.Input).Size;

            // Each callback takes an address from the manager and returns the aligned address that
            // follows the area it claims.
            managerRam.AddFuncAllocateGlobal(
                address =>
                {
                    // Заполняем поля в структуре, они нам понадобятся в дальнейшем
                    table.AddressGlobalBuffer = address; // адрес выходной структуры, которую записывает модуль ввода вывода, в свободной памяти
                    address = managerRam.GetNextAlignedAddress(address, outputAreaSize); // вычисляем адрес след. свогбодного участка области с учетом выравнивания
                    return address; // возвращаем его
                });

            managerRam.AddFuncAllocateRam(
                address =>
                {
                    // Заполняем поля в структуре, они нам понадобятся в дальнейшем
                    table.AddressInput = address; // входной структуры интерпретатора, в свободной памяти
                    table.InSize = inputAreaSize;
                    // For example, if the input area is 6 bytes at 0x100 and the manager rounds to
                    // 4 bytes, the output area would start at 0x108.
                    address = managerRam.GetNextAlignedAddress(address, inputAreaSize); // вычисляем адрес след. свогбодного участка области с учетом выравнивания
                    table.AddressOutput = address; // выходная структруа ин-та, в свободной памяти
                    table.OutSize = outputAreaSize;
                    return managerRam.GetNextAlignedAddress(address, outputAreaSize); // возвращаем его
                });
        }

        internal void SetTemporaryMemory(int address, UInt16 size)
        {
            _imem.SetTemporaryArea(address, size);
        }

        private static IEnumerable<SyncTableArea> CreateSyncTableAreas(CompositeGenerator generator, ExtensionModuleInfo moduleInfoFacade)
        {
            if (generator == null)
                throw new ArgumentNullException("generator");
            if (moduleInfoFacade == null)
                throw new ArgumentNullException("moduleInfoFacade");
            // Output offsets are measured from the public memory pool used by the first
            // ContainerFieldLogic. Without such a container no areas can be built, and
            // NotSupportedException is thrown.
            ContainerFieldLogic containerLogic = generator.GetContainers().OfType<ContainerFieldLogic>().FirstOrDefault();
            if (containerLogic == null)
                throw new NotSupportedException(Resources.ContainerProgramNotFoundInTarget);
            MemoryPool pool = generator.GetMemoryPool(StorageType.Public);
            DeviceModuleStructure moduleInfo = moduleInfoFacade.Structure;
            // Only this module's Output-storage variables become areas. For example, a variable at
            // 0x2010 in a pool starting at 0x2000, at offset 4 in the module structure, with a
            // 2-byte type, gives the area (logic number, 0x10, 4, 2). The resulting set is then
            // passed through Optimize.
            return generator
                .GetVariables()
                .OfType<DeviceModuleVariable>()
                .Where(item => item.ModuleInfo == moduleInfo
                    && item.Template.StorageType == StorageType.Output)
                .Select(
                    // Передача данных идет из выходной области объектами памяти логики в модуль ввода вывода
                    variable => new SyncTableArea(
                        containerLogic.Number,
                        variable.Address - pool.StartingAddress,
                        variable.OffsetInStructure,
                        Architecture.SizeOf(variable.Template.ValueType)))
                .Optimize();
        }
    }
}
