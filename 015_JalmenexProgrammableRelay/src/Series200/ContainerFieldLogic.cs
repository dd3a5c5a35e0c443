/*
 * Lays out memory and synchronization for the logic firmware container of a series 200 device.
 * Initialize creates fresh setups, interpreter memory, sync table and sync-area list, then queues
 * two callbacks on the RAM manager. The global one reserves the output structure, sized from the
 * output counts of the device and its modules. The RAM one places the input, clock, Lora, public,
 * network, retain, output and temporary pools and records them in the interpreter memory and sync
 * table. Event handlers later build the sync areas, register public, retain and network variables,
 * and record the constant area.
 */
using Jalmenex.ProgrammableRelay.Containers;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;
using Jalmenex.General;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    ///     Контейнер для логической прошивки.
    /// </summary>
    public sealed class ContainerFieldLogic : ContainerLogicBase
    {
        #region Methods override

        /// <summary>
        ///     Выполняет логику инициализации контейнера.
        /// </summary>
        /// <param name="generator">Генератор, который выполняет общие задачи генерации бинарного образа прошивки.</param>
        internal override void Initialize(Generator generator)
        {
            DeviceDescription device = generator.DeviceDescription;
            Architecture architecture = device.Architecture;
            int alignment = architecture.Alignment;
            CompositeGenerator compositeGenerator = (CompositeGenerator)generator;
            GeneratorDefault generatorLogic = compositeGenerator.GeneratorLogic;

            #region Initialize

            // Each Initialize replaces setups, interpreter memory, table and area list, so data
            // from an earlier run is dropped; the new setups set only CodeSize.
            _setups = new ProgrammSetups
            {
                CodeSize = (byte)architecture.InstructionSize
            };
            _imem = new InterpretatorMemory();
            _table = new SyncTable();
            _syncAreas = new List<SyncTableArea>();

            #endregion

            StorageDescription storageNetwork = architecture.StorageDescriptions.Find(item => item.StorageType == StorageType.NetInput);
            // Network size comes from the architecture's NetInput storage description, not from a
            // pool, and is 0 when the architecture has none.
            int sizeNetwork = storageNetwork == null ? 0 : storageNetwork.Size;

            MemoryPool poolRetain = generator.GetMemoryPool(StorageType.Retain);
            MemoryPool poolNetwork = generator.GetMemoryPool(StorageType.NetInput);
            MemoryPool poolOutput = generator.GetMemoryPool(StorageType.Output);

            // Modules are counted only when the generator implements IDeviceModuleCollection;
            // otherwise the list is empty. For example, a base device with 4 discrete outputs plus
            // one module with 8 gives discreteOutputCount 12.
            List<DeviceDescription> devicesModule = GetDeviceModuleDescriptions(generator as IDeviceModuleCollection).ToList();
            int analogOutputCount = devicesModule.Sum(item => item.GetAnalogOutputCount()) + device.GetAnalogOutputCount();
            int discreteOutputCount = devicesModule.Sum(item => item.GetDiscreteOutputCount()) + device.GetDiscreteOutputCount();

            BaseMemoryManager manager = compositeGenerator.GetManagerRam();

            // Runs when the manager lays out global memory: it records the global buffer start and
            // reserves the output structure. Public and retain reserved sizes are read at that
            // moment, not during Initialize, and a missing pool counts as 0.
            manager.AddFuncAllocateGlobal(address =>
            {
                _table.AddressGlobalBuffer = address;
                MemoryPool memoryPublic = generator.GetMemoryPool(StorageType.Public);
                return manager.GetNextAlignedAddress(address, StructuresRam.Outputs.GetSize(device, analogOutputCount, discreteOutputCount, memoryPublic?.GetReservedSize() ?? 0, poolRetain?.GetReservedSize() ?? 0));
            });

            // The VariablesAllocated handler passes _table.AddressOutput and AddressGlobalBuffer
            // to the variable dictionary, so those addresses must already hold allocated values
            // when the event fires.
            compositeGenerator.VariablesAllocated += OnGeneratorCompositeVariablesAllocated;
            compositeGenerator.GeneratorLogic.ConstantAreaInitialized += OnConstantAreaInitialized;

            // Storage descriptions are walked in their listed order, and address advances past
            // each placed region, so that order sets the RAM layout. Storage types other than
            // Input, Output and Temporal reserve nothing here.
            manager.AddFuncAllocateRam(address =>
            {
                int retainSize = poolRetain?.GetReservedSize() ?? 0;

                foreach (StorageDescription storage in architecture.StorageDescriptions)
                {
                    switch (storage.StorageType)
                    {
                        case StorageType.Input:
                            MemoryPool poolInput = generator.GetMemoryPool(StorageType.Input);
                            MemoryPool memoryPublic = generator.GetMemoryPool(StorageType.Public);
                            int sizeClock = Clock.GetSize(device);
                            MemoryPool poolClock = generator.GetMemoryPool(StorageType.Clock);
                            MemoryPool poolLora = generator.GetMemoryPool(StorageType.Lora);
                            // The input region is built in this order: the input pool at address,
                            // then the clock and Lora pools when present, then the public pool,
                            // each padded first to the architecture alignment. sizeInput tracks
                            // the running offset from address.
                            int sizeInput = poolInput.GetReservedSize();
                            poolInput.SetAddressPool(address, sizeInput);
                            if (poolClock != null)
                            {
                                sizeInput += Bingo.GetPadding(sizeInput, alignment);
                                poolClock.SetAddressPool(address + sizeInput, sizeClock);
                                sizeInput += sizeClock;
                            }

                            if (poolLora != null)
                            {
                                sizeInput += Bingo.GetPadding(sizeInput, alignment);
                                int sizeLora = poolLora.GetReservedSize();
                                poolLora.SetAddressPool(address + sizeInput, sizeLora);
                                sizeInput += sizeLora;
                            }

                            int sizePublic = memoryPublic.GetReservedSize();
                            sizeInput += Bingo.GetPadding(sizeInput, alignment);
                            memoryPublic.SetAddressPool(address + sizeInput, sizePublic);
                            sizeInput += sizePublic;

                            // The interpreter's input area spans input, clock, Lora and public
                            // pools only; network and retain follow as a separate retain area.
                            _imem.SetInputArea(address, (UInt16)sizeInput);

                            sizeInput += Bingo.GetPadding(sizeInput, alignment);
                            // The network block starts after the padded input area, and the
                            // network pool gets the architecture's size rather than a reserved
                            // size.
                            int startNetwork = address + sizeInput;
                            poolNetwork?.SetAddressPool(startNetwork, sizeNetwork);
                            // Adds padding to the network size so the retain pool begins aligned
                            // right after the network block.
                            int offsetNetwork = Bingo.GetPadding(sizeNetwork, alignment) + sizeNetwork;

                            // Retain is placed only when its pool exists and reserved bytes;
                            // otherwise the interpreter's retain area covers just the padded
                            // network block.
                            if (poolRetain != null && retainSize > 0)
                            {
                                poolRetain.SetAddressPool(startNetwork + offsetNetwork, retainSize);
                                offsetNetwork += retainSize;
                            }
                            _imem.SetRetainArea(startNetwork, (UInt16)offsetNetwork);

                            // InSize includes network and retain, so the table's input region runs
                            // from the input pool start to the end of retain. The next storage
                            // starts at the aligned address after it.
                            sizeInput += offsetNetwork;

                            _table.AddressInput = poolInput.StartingAddress;
                            _table.InSize = sizeInput;

                            address = manager.GetNextAlignedAddress(address, sizeInput);
                            break;
                        case StorageType.Output:
                            MemoryPool poolPublic = generator.GetMemoryPool(StorageType.Public);

                            // The output structure contains the public pool, which only the Input
                            // case places, so a negative public start means no Input storage was
                            // handled first, and InvalidOperationException is thrown.
                            if (poolPublic.StartingAddress < 0)
                            {
                                throw new InvalidOperationException(Resources.PublicAreaNotAllocated);
                            }

                            int sizeOutput = poolOutput.GetReservedSize();
                            poolOutput.SetAddressPool(address, sizeOutput);
                            // The output pool itself takes its reserved bytes at the current
                            // address, and the next storage starts after it.
                            address = manager.GetNextAlignedAddress(address, sizeOutput);
                            int sizePublicOut = poolPublic.GetReservedSize();
                            // The table's output region and the interpreter's output area instead
                            // start at the public pool and use the full output-structure size,
                            // computed with the same formula as the global reservation.
                            sizeOutput = StructuresRam.Outputs.GetSize(device, analogOutputCount, discreteOutputCount, sizePublicOut, retainSize);
                            int startPublic = poolPublic.StartingAddress;
                            _table.AddressOutput = startPublic;
                            _table.OutSize = sizeOutput;
                            _imem.SetOutputArea(startPublic, (UInt16)sizeOutput);
                            break;
                        case StorageType.Temporal:
                            // The temporary area size is the RAM used by the logic generator;
                            // address moves on only when that size is nonzero, so an empty area
                            // takes no space.
                            int sizeTemporal = generatorLogic.GetUsedRam();
                            _imem.SetTemporaryArea(address, (UInt16)sizeTemporal);
                            generator.GetMemoryPool(StorageType.Temporal).SetAddressPool(address, sizeTemporal);
                            if (sizeTemporal > 0)
                            {
                                address = manager.GetNextAlignedAddress(address, sizeTemporal);
                            }
                            break;
                    }
                }

                // _size is recomputed after all pools are placed.
                _size = Bingo.SizeOf(this, architecture);

                return address;
            });
        }

        /// <summary>
        ///     Разрешает контейнер на реальные контейнеры.
        /// </summary>
        /// <param name="generator">Генератор, который выполняет общие задачи генерации бинарного образа прошивки.</param>
        /// <returns>Перечислитель, содержащий контейнеры.</returns>
        internal override IEnumerable<BaseContainer> GetRealContainers(Generator generator)
        {
            yield return this;
        }

        #endregion
        #region Methods

        /// <summary>
        ///     Получает описания устройств из переданной коллекции.
        /// </summary>
        /// <param name="deviceModuleCollection">Коллекция модулей.</param>
        /// <returns>Перечислитель описаний устройств.</returns>
        private static IEnumerable<DeviceDescription> GetDeviceModuleDescriptions(IDeviceModuleCollection deviceModuleCollection)
        {
            // A null collection yields nothing, so callers treat a generator without modules as
            // having none.
            if (deviceModuleCollection == null)
            {
                yield break;
            }

            foreach (DeviceDescription description in deviceModuleCollection.GetDeviceModules().Select(item => item.Description))
            {
                yield return description;
            }
        }

        /// <summary>
        ///     Происходит, когда генератор композитных переменных выделит область для переменных.
        /// </summary>
        /// <param name="sender">Источник.</param>
        /// <param name="eventArgs">Аргументы события.</param>
        private void OnGeneratorCompositeVariablesAllocated(object sender, EventArgs eventArgs)
        {
            // The sender must be a CompositeGenerator; a different sender makes the cast throw
            // InvalidCastException.
            CompositeGenerator compositeGenerator = (CompositeGenerator)sender;
            DeviceDescription device = compositeGenerator.DeviceDescription;
            _syncAreas.AddRange(CreateSyncAreas(device, compositeGenerator));

            // Only public, retain and network-input variables are added to the global dictionary,
            // together with the table's output and global-buffer addresses.
            compositeGenerator.GlobalVariableDictionary
                .AddVariables(compositeGenerator.GetVariables()
                    .Where(item => item.Template.StorageType == StorageType.Public || item.Template.StorageType == StorageType.Retain || item.Template.StorageType == StorageType.NetInput), _table.AddressOutput, _table.AddressGlobalBuffer);
        }

        /// <summary>
        ///     Происходит, когда генератор выполнения логики инициализирует область констант.
        /// </summary>
        /// <param name="sender">Источник.</param>
        /// <param name="e">Аргументы события.</param>
        private void OnConstantAreaInitialized(object sender, EventArgs e)
        {
            // Events from senders that are not a Generator are ignored.
            Generator generator = sender as Generator;

            if (generator == null)
            {
                return;
            }

            MemoryPool poolConstant = generator.GetMemoryPool(StorageType.Constant);
            int sizeConstant = poolConstant.GetReservedSize();
            // The constant area starts at the pool start plus its start offset; its size is cast
            // to UInt16 like the other interpreter areas.
            _imem.SetConstantArea(poolConstant.StartingAddress + poolConstant.StartAddressOffset, (UInt16)sizeConstant);
        }
        /// <summary>
        ///     Создает области синхронизации для логической прошивки.
        /// </summary>
        /// <param name="description">Описание устройства.</param>
        /// <param name="generator">Генератор, который выполняет общие задачи генерации бинарного образа прошивки.</param>
        /// <returns>Перечислитель, содержащий области синхронизации.</returns>
        private IEnumerable<SyncTableArea> CreateSyncAreas(DeviceDescription description, CompositeGenerator generator)
        {
            #region Initialize

            // The driver container's number is the source of the input, clock and network areas,
            // so a missing driver throws NotSupportedException.
            BaseContainer containerDriverIO = generator.GetContainers().FirstOrDefault(item => item is ContainerDriverIO);

            if (containerDriverIO == null)
            {
                throw new NotSupportedException(Resources.String16);
            }

            MemoryPool memoryPublic = generator.GetMemoryPool(StorageType.Public);

            if (memoryPublic == null)
            {
                throw new ProgrammableRelayException();
            }

            int sizePublic = memoryPublic.Size;
            Architecture architecture = description.Architecture;
            List<DeviceDescription> devicesModule = GetDeviceModuleDescriptions(generator as IDeviceModuleCollection).ToList();
            // Input counts are summed over the base device and its modules, because they fix
            // offsets inside the RAM input structure.
            int analogInputCount = devicesModule.Sum(item => item.GetAnalogInputCount()) + description.GetAnalogInputCount();
            int discreteInputCount = devicesModule.Sum(item => item.GetDiscreteInputCount()) + description.GetDiscreteInputCount();

            #endregion
            #region Inputs

            foreach (SyncTableArea area in GetDiscreteInputAreasFromDriverIo(generator))
            {
                yield return area;
            }
            // Analog input areas are requested only when the base device itself reports analog
            // inputs; module counts do not enter this test.
            if (description.GetAnalogInputCount() > 0)
            {
                foreach (SyncTableArea area in GetAnalogInputAreasFromDriverIo(generator))
                {
                    yield return area;
                }
            }
            // The clock is always synced, from its offset in the driver's I/O space to its offset
            // in the RAM input structure, for the clock's full size.
            yield return new SyncTableArea(containerDriverIO.Number, StructureIOSpace.GetOffsetToClock(description), StructuresRam.Inputs.GetOffsetToClock(analogInputCount, discreteInputCount, architecture), Clock.GetSize(description));

            int sizeMemory = GetRetainSyncTableAreaSize(generator);

            if (sizeMemory > 0)
            {
                // The destination is the input structure size without a public area plus the
                // network offset inside the output structure, and the area is added only when the
                // retain/network size is positive.
                yield return new SyncTableArea(containerDriverIO.Number, StructureIOSpace.GetOffsetToNetwork(description), StructuresRam.Inputs.GetSize(analogInputCount, discreteInputCount, 0, architecture) + StructuresRam.Outputs.GetOffsetToNetwork(description, sizePublic), sizeMemory);
            }

            if (sizePublic > 0)
            {
                // The public area is copied from this container's own output structure into its
                // input structure, and only when it is not empty.
                yield return new SyncTableArea(_number, StructuresRam.Outputs.GetOffsetToPublicArea(description), StructuresRam.Inputs.GetOffsetToPublicArea(analogInputCount, discreteInputCount, sizePublic, architecture), sizePublic);
            }
            #endregion
            #region Modules

            foreach (SyncTableArea area in GetModuleSyncTableAreas(generator))
            {
                yield return area;
            }
            #endregion
        }

        /// <summary>
        ///     Получает области синхронизации для входов модулей расширения.
        /// </summary>
        /// <param name="generator">Генератор, который выполняет общие задачи генерации бинарного образа прошивки.</param>
        /// <returns>Перечислитель, содержащий области синхронизации.</returns>
        private static IEnumerable<SyncTableArea> GetModuleSyncTableAreas(CompositeGenerator generator)
        {
            MemoryPool pool = generator.GetMemoryPool(StorageType.Input);
            // Pairs every module container with every module variable, keeps the input variables
            // whose ModuleInfo matches that container's structure, and maps each one from its
            // offset in the module structure to its offset in the input pool, sized by its value
            // type.
            return generator.GetContainers().OfType<DeviceModuleContainer>().Select(container => new { container, structure = container.ModuleInfoFacade.Structure }).SelectMany(a => generator.GetVariables().OfType<DeviceModuleVariable>(), (a, variable) => new { a.container, a.structure, variable }).Where(a => a.variable.ModuleInfo == a.structure).Where(a => a.variable.Template.StorageType == StorageType.Input).Select(a => new SyncTableArea(a.container.Number, a.variable.OffsetInStructure, a.variable.Address - pool.StartingAddress, Architecture.SizeOf(a.variable.Template.ValueType))).Optimize();
        }

        /// <summary>
        ///     Получает области синхронизации для дискретных входов драйвера ввода-вывода.
        /// </summary>
        /// <param name="generator">Генератор, который выполняет общие задачи генерации бинарного образа прошивки.</param>
        /// <returns>Перечислитель, содержащий области синхронизации.</returns>
        private static IEnumerable<SyncTableArea> GetDiscreteInputAreasFromDriverIo(CompositeGenerator generator)
        {
            int startOffset = StructureIOSpace.GetOffsetToDiscretInputs(generator.DeviceDescription);
            MemoryPool pool = generator.GetMemoryPool(StorageType.Input);
            ContainerDriverIO driverContainer = generator.GetContainers().OfType<ContainerDriverIO>().First();
            int size = Architecture.SizeOf(VariableType.Boolean);

            // Source offsets are handed out one after another in variable order, and the
            // destination is each variable's address relative to the input pool. With start offset
            // o and Boolean size s, three inputs get sources o, o+s and o+2s.
            return generator.GetVariables().OfType<DeviceVariable>().Where(item => item.Template.StorageType == StorageType.Input && item.Template.ValueType == VariableType.Boolean).Select(item =>
                                                                                                                                                                        {
                                                                                                                                                                            SyncTableArea area = new SyncTableArea(driverContainer.Number, startOffset, item.Address - pool.StartingAddress, size);
                                                                                                                                                                            startOffset += size;
                                                                                                                                                                            return area;
                                                                                                                                                                        }).Optimize();
        }

        /// <summary>
        ///     Получает области синхронизации для аналоговых входов драйвера ввода-вывода.
        /// </summary>
        /// <param name="generator">Генератор, который выполняет общие задачи генерации бинарного образа прошивки.</param>
        /// <returns>Перечислитель, содержащий области синхронизации.</returns>
        private static IEnumerable<SyncTableArea> GetAnalogInputAreasFromDriverIo(CompositeGenerator generator)
        {
            int startOffset = StructureIOSpace.GetOffsetToAnaloqueInputs(generator.DeviceDescription);
            MemoryPool pool = generator.GetMemoryPool(StorageType.Input);
            ContainerDriverIO driverContainer = generator.GetContainers().OfType<ContainerDriverIO>().First();

            // Every non-Boolean input variable counts as analog here. Source offsets advance by
            // each variable's own size, so mixed types pack back to back.
            return generator.GetVariables().OfType<DeviceVariable>().Where(item => item.Template.StorageType == StorageType.Input && item.Template.ValueType != VariableType.Boolean).Select(item =>
                                                                                                                                                                                    {
                                                                                                                                                                                        int size = Architecture.SizeOf(item.Template.ValueType);
                                                                                                                                                                                        SyncTableArea area = new SyncTableArea(driverContainer.Number, startOffset, item.Address - pool.StartingAddress, size);
                                                                                                                                                                                        startOffset += size;
                                                                                                                                                                                        return area;
                                                                                                                                                                                    }).Optimize();
        }

        #endregion
    }
}
