/*
 * Sets up the container for the input-output area of a series 200 device during firmware
 * generation. Initialize gives the container zero period and priority setups when none were
 * assigned. It registers a handler that fills the sync areas once variables are allocated. It also
 * queues a global RAM allocation that points the sync table's input, output and global-buffer
 * addresses and the clock storage into one shared block. CreateSyncAreas, called from that
 * handler, yields areas that copy discrete outputs, analog outputs when the device has any, and
 * the retain/network block from the ContainerFieldLogic container into this container's I/O space.
 */
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    ///     Контейнер для области входов-выходов.
    /// </summary>
    [Serializable]
    public sealed class ContainerDriverIO : BaseContainer
    {
        #region Fields

        private int id;
        private int size;
        private ProgrammSetups setups;
        /// <summary>
        /// Created by Initialize with zero sizes and addresses; its address fields get real values
        /// only when the RAM manager runs the global allocation callback. Until Initialize runs,
        /// GetSyncTable returns null.
        /// </summary>
        private SyncTable table;
        #endregion

        #region Properties

        /// <summary>
        ///     Параметры выполнения задачи.
        /// </summary>
        public override ProgrammSetups Setups
        {
            get { return setups; }
            set { setups = value; }
        }
        /// <summary>
        ///     Идентификатор.
        /// </summary>
        public override int Id
        {
            get { return id; }
            set { id = value; }
        }

        #endregion
        #region Methods override

        /// <summary>
        ///     Получает таблицу синхронизации.
        /// </summary>
        /// <returns>Таблица синхронизации.</returns>
        protected internal override ISyncTable GetSyncTable()
        {
            return table;
        }
        /// <summary>
        ///     Выполняет логику инициализации контейнера.
        /// </summary>
        /// <param name="generator">Генератор, который выполняет общие задачи генерации бинарного образа прошивки.</param>
        internal override void Initialize(Generator generator)
        {
            DeviceDescription device = generator.DeviceDescription;
            CompositeGenerator compositeGenerator = (CompositeGenerator)generator;
            Architecture architecture = device.Architecture;

            #region Initialize the program core

            // Setups assigned from outside are kept, and only a missing object gets zero period
            // and priority; CodeSize is overwritten in both cases.
            if (setups == null)
            {
                setups = new ProgrammSetups
                {
                    Period = 0,
                    Priority = 0
                };
            }

            setups.CodeSize = (byte)architecture.InstructionSize;
            // Sync areas need final variable addresses and the public pool size, so they are built
            // in the VariablesAllocated handler rather than here. Each call of Initialize adds one
            // more subscription.
            generator.VariablesAllocated += (a, d) => _syncAreas.AddRange(CreateSyncAreas(compositeGenerator));

            #endregion

            // Length of the whole I/O space for this device, which is the block reserved by the
            // global allocation below.
            int sizeOutput = StructureIOSpace.GetSize(device);

            table = new SyncTable
            {
                OutSize = 0,
                AddressOutput = 0,
                InSize = 0,
                AddressInput = 0,
            };

            // The clock storage address is placed inside the I/O space, so a device without a
            // Clock storage description makes Initialize throw NotSupportedException.
            StorageDescription clockStorage = architecture.StorageDescriptions.Find(item => item.StorageType == StorageType.Clock);

            if (clockStorage == null)
            {
                throw new NotSupportedException(Resources.String19);
            }

            size = Bingo.SizeOf(this, architecture);

            BaseMemoryManager manager = compositeGenerator.GetManagerRam();
            // Runs later, when the manager lays out global memory. Input, output and global-buffer
            // addresses all point to the same start, so the I/O space is one block, and the clock
            // sits at its fixed offset in it: for a block at 256 with a clock offset of 8, the
            // clock storage gets 264. The returned next aligned address after sizeOutput bytes is
            // where the following allocation begins.
            manager.AddFuncAllocateGlobal(address =>
            {
                table.AddressGlobalBuffer = address;
                table.AddressInput = address;
                table.AddressOutput = address;
                clockStorage.Address = address + StructureIOSpace.GetOffsetToClock(device);
                return manager.GetNextAlignedAddress(address, sizeOutput);
            });
        }
        /// <summary>
        ///     Разрешает контейнер на реальные контейнеры.
        /// </summary>
        /// <param name="generator">Генератор, который выполняет общие задачи генерации бинарного образа прошивки.</param>
        /// <returns>Перечислитель, содержащий контейнеры.</returns>
        internal override IEnumerable<BaseContainer> GetRealContainers(Generator generator)
        {
            // This container resolves only to itself.
            yield return this;
        }

        #endregion
        #region Methods

        /// <summary>
        ///     Создает области синхронизации для драйвера ввода-вывода.
        /// </summary>
        /// <param name="generator">Генератор, который выполняет общие задачи генерации бинарного образа прошивки.</param>
        /// <returns>Перечислитель, содержащий области синхронизации.</returns>
        private static IEnumerable<SyncTableArea> CreateSyncAreas(CompositeGenerator generator)
        {
            #region Initialize

            DeviceDescription device = generator.DeviceDescription;
            MemoryPool memoryPublic = generator.GetMemoryPool(StorageType.Public);
            // The logic container's number is the source container of the retain/network area;
            // without such a container, enumeration throws NotSupportedException.
            BaseContainer containerLogic = generator.GetContainers().FirstOrDefault(item => item is ContainerFieldLogic);

            if (containerLogic == null)
            {
                throw new NotSupportedException(Resources.String23);
            }

            // The public pool size moves the network offset inside the logic container's output
            // structure, so it must be read before that area is built.
            int sizePublic = memoryPublic.Size;

            #endregion
            #region Outputs

            Containers.GenerateSyncAreasOfLogicOutputsService generateSyncAreasOfOutputs = new Containers.GenerateSyncAreasOfLogicOutputsService();
            // Discrete output areas are always requested, while analog output areas are requested
            // only when the device reports at least one analog output.
            foreach (SyncTableArea area in generateSyncAreasOfOutputs.GenerateForDiscreteOutputs(generator, StructureIOSpace.GetOffsetToDiscretOutputs(device)))
            {
                yield return area;
            }
            if (device.GetAnalogOutputCount() > 0)
            {
                foreach (SyncTableArea area2 in generateSyncAreasOfOutputs.GenerateForAnalogOutputs(generator, StructureIOSpace.GetOffsetToAnaloqueOutputs(device)))
                {
                    yield return area2;
                }
            }
            #endregion
            #region Retain.

            int sizeMemory = GetRetainSyncTableAreaSize(generator);

            if (sizeMemory > 0)
            {
                // Copies the retain/network block only when its size is positive: from its offset
                // in the logic output structure, which depends on sizePublic, to the network
                // offset of the I/O space.
                yield return new SyncTableArea(containerLogic.Number, StructuresRam.Outputs.GetOffsetToNetwork(device, sizePublic), StructureIOSpace.GetOffsetToNetwork(device), sizeMemory);
            }

            #endregion
        }

        #endregion
    }
}
