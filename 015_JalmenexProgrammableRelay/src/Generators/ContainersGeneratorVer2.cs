/*
 * Builds the memory image for a version 2 container that holds exactly one logic container.
 * Initialize must run before Build, and Build before GetLogicContainerData. Build first allocates
 * global variables and then all variable addresses. Into one logic stream it then writes the sync
 * table, the container, and the compiled program code appended at the end. It then patches the
 * container's size field and copies the result to the output stream. Boolean input and output
 * variables it reports are switched to Temporal storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jalmenex.ProgrammableRelay.Factories;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;
using System.IO;

namespace Jalmenex.ProgrammableRelay.Generators
{
    public sealed class ContainersGeneratorVer2 : CompositeGenerator
    {
        /// <summary>
        /// Stays null until Build finishes; GetLogicContainerData throws InvalidOperationException
        /// while it is null.
        /// </summary>
        private IList<byte> _logicContainerData = null;
        private ILogicContainer _logicContainer;

        public ContainersGeneratorVer2(BaseGeneratorParametersFactory parametersFactory, BaseMemoryManager memoryManager, IGeneratorFacade generatorFacade)
            : base(parametersFactory, generatorFacade, memoryManager)
        {
            // Replaces the logic generator's variable factory, so variables created from here map
            // network storage onto Input/Output pools.
            _generatorLogic.VariableFactory = new ContainerVer2VariableFactory();
        }

        public override void Initialize()
        {
            base.Initialize();

            // Single throws if the containers hold no logic container or more than one.
            _logicContainer = GetContainers().OfType<ILogicContainer>().Single();
        }

        protected internal override int BuildPartLogic(MemoryStream streamLogic, int currentAddress, IDescriptorAddressPacker variableDescriptorPacker)
        {
            // The base part is built starting at an address equal to the program descriptor's
            // size, and its result is added to currentAddress; e.g. currentAddress 100 and a base
            // result of 56 return 156.
            return currentAddress + base.BuildPartLogic(streamLogic, Bingo.SizeOf(_logicContainer.ProgramDescriptor, architecture), variableDescriptorPacker);
        }

        public IList<byte> GetLogicContainerData()
        {
            if (_logicContainerData == null) throw new InvalidOperationException(Properties.Resources.ShouldRunToBuild);
            return _logicContainerData;
        }

        public override int Build(MemoryStream stream, int startingAddress, IDescriptorAddressPacker variableDescriptorPacker)
        {
            // для логических программ при использовании контейнера версии 2 размеры переменных не равны размерам ячеек памяти
            int alignment = architecture.Alignment;

            // расчет общих переменных
            _managerRam.RunAllocateGlobal();

            // расчет адресов для переменных
            // важно: после процедуры никаких смещений в память не делать
            _managerRam.RunAllocateMemory();

            // currentAddress is advanced by ref through the sync table, the container and the
            // logic programs, and its final value is returned.
            int currentAddress = startingAddress;
            // смещение начала Flash-памяти
            int flashStartingAddress = _flashManager.StartingAddress;

            // The header stream is passed to BuildLogic and exists only inside this block.
            using (MemoryStream streamHeaderProgram = new MemoryStream())
            {
                using (MemoryStream streamLogic = new MemoryStream()) // весь контент для записи
                {
                    Bingo bingo = new Bingo(streamLogic, architecture);

                    // синхронизация
                    _logicContainer.BuildSyncTable(bingo, ref currentAddress);

                    // размещаем контейнер
                    int positionContainerSize = bingo.AllocateObject(_logicContainer, ref currentAddress, alignment);

                    // построение логических программ
                    Action<Stream, int> action = BuildLogic(streamHeaderProgram, ref currentAddress, alignment, variableDescriptorPacker);

                    // записываем основную информацию в логический контейнер
                    bingo.Write(_logicContainer);

                    // записываем код программы в конец потока
                    action(streamLogic, flashStartingAddress);

                    // записываем размер программы
                    bingo.Position = positionContainerSize;
                    // The size is patched only after the code has been appended, since
                    // streamLogic's full length is known only then. Position returns to where
                    // AllocateObject placed the container, and the bytes go GetOffsetToSize
                    // further on. BitConverter writes the int in the host's byte order.
                    bingo.Insert(BitConverter.GetBytes((int)streamLogic.Length), _logicContainer.GetOffsetToSize(architecture), SeekOrigin.Current);

                    // The snapshot is taken after the size patch, so the cached data and the bytes
                    // written to the output stream match.
                    _logicContainerData = streamLogic.ToArray();

                    // записываем логический контейнер в главный поток
                    streamLogic.WriteTo(stream);
                }
            }

            // The returned value is the first address after everything allocated during this
            // build.
            return currentAddress;
        }

        protected override IDescriptorAddressPacker CreateVariableDescriptorPacker()
        {
            return new DescriptorAddressPackerVer2();
        }

        protected internal override IEnumerable<BaseVariable> GetInputVariables()
        {
            return SetTemporalStorageTypeToBooleanVariables(_generatorLogic.GetInputVariables());
        }

        protected internal override IEnumerable<BaseVariable> GetOutputVariables()
        {
            return SetTemporalStorageTypeToBooleanVariables(_generatorLogic.GetOutputVariables());
        }

        /// <summary>
        /// Lazy iterator: a template changes only when the caller reaches that variable. Because
        /// the template object itself is modified, the variable keeps Temporal storage afterwards.
        /// </summary>
        private static IEnumerable<BaseVariable> SetTemporalStorageTypeToBooleanVariables(IEnumerable<BaseVariable> collection)
        {
            foreach (BaseVariable variable in collection)
            {
                // Only Boolean variables are changed; all others pass through as they are.
                if (variable.Template.ValueType == VariableType.Boolean)
                    variable.Template.StorageType = StorageType.Temporal;

                yield return variable;
            }
        }
    }
}
