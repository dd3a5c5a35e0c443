/*
 * Generates the full image for a device whose logic program can be joined by visualization, Modbus
 * master and extension module sections. The constructor checks that inputs and outputs are each
 * split between analog and discrete, gathers Modbus master and module infos from the UI facade,
 * and reserves the network input block in the retain pool. Build works in two passes. First it
 * runs the RAM allocators, places the PrHandler and containers, and has each section builder
 * compute its flash addresses and reserve scratch RAM, returning a deferred writer. Then it writes
 * handler, containers and sections in the same order, each writer checking that the stream reached
 * its planned address, and finally puts the image length and a CRC into the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalmenex.ProgrammableRelay.Exceptions;
using Jalmenex.ProgrammableRelay.Factories;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Генератор кода
    /// </summary>
    public sealed class GeneratorSeries200 : CompositeGenerator, IMasterModbusCollection, IDeviceModuleCollection
    {
        private readonly IUserInterfaceFacade _userInterfaceFacade;
        private readonly List<MasterModbusInfo> _masterModbusList;
        private readonly VisualizationConstantManager _managerConstantMemory;
        private readonly List<ExtensionModuleInfo> _deviceModuleInfos;
        private int _prHandlerVersion = 1;

        /// <summary>
        /// Version handed to PrHandler.Create; it starts at 1, and values below 1 are rejected.
        /// </summary>
        public int PrHandlerVersion
        {
            get => this._prHandlerVersion;

            set
            {
                if (value < 1)
                {
                    throw new ArgumentException(nameof(value));
                }

                this._prHandlerVersion = value;
            }
        }

        public VisualizationConstantManager ManagerConstantMemory => _managerConstantMemory;

        public GeneratorSeries200(
            BaseGeneratorParametersFactory parametersFactory,
            IUserInterfaceFacade userInterfaceFacade,
            ICollection<DeviceDescription> selectedModuleDescriptions, 
            BaseMemoryManager memoryManager)
            : base(
                parametersFactory, 
                userInterfaceFacade?.GeneratorFacade, 
                memoryManager,
                new DetermineVariableStorageByReferences())
        {
            // Every input must be either analog or discrete, so the two counts must add up to the
            // total; the same rule applies to outputs below.
            if (_deviceDescription.GetAnalogInputCount() + _deviceDescription.GetDiscreteInputCount() != _deviceDescription.InputDescriptions.Count)
            {
                throw new DeviceDescriptionException(Properties.Resources.InputsCanBelongToDiscreteOrAnalog);
            }

            if (_deviceDescription.GetAnalogOutputCount() + _deviceDescription.GetDiscreteOutputCount() != _deviceDescription.OutputDescriptions.Count)
            {
                throw new DeviceDescriptionException(Properties.Resources.OutputsCanBelongToDiscreteOrAnalog);
            }

            _userInterfaceFacade = userInterfaceFacade ?? throw new ArgumentNullException(nameof(userInterfaceFacade));
            _managerConstantMemory = new VisualizationConstantManager(0);
            _masterModbusList = userInterfaceFacade.GetMasterModbusInfos(this).ToList();
            _deviceModuleInfos = userInterfaceFacade.GetDeviceModuleInfos(_deviceDescription, selectedModuleDescriptions, this).ToList();

            // The reservation happens during construction; a generator without a retain pool makes
            // this throw ArgumentNullException.
            ReserveRetainMemoryPool(GetMemoryPool(StorageType.Retain));

            // Re-raises the inner logic generator's VariablesAllocated event as this generator's
            // own.
            _generatorLogic.VariablesAllocated += (_, _) => FireVariablesAllocated();
        }

        private void ReserveRetainMemoryPool(MemoryPool retainPool)
        {
            if (retainPool == null)
            {
                throw new ArgumentNullException(nameof(retainPool));
            }

            // Only pools with automatically allocated addresses get the reservation, and a
            // NetInput storage with a negative size reserves nothing.
            if(!retainPool.IsAutoAllocatedAddress())
            {
                return;
            }

            var netInputStorage = _deviceDescription.Architecture.StorageDescriptions.Find(storage => storage.StorageType == StorageType.NetInput);
            if (netInputStorage != null && netInputStorage.Size >= 0)
            {
                retainPool.ReserveBlock(netInputStorage.Size);
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            var netInputPool = GetMemoryPool(StorageType.NetInput);

            if (netInputPool == null)
            {
                return;
            }

            // Registers a RAM step that takes no RAM, since it returns the address unchanged. It
            // sets each program's network input variable to the NetInput pool start plus its
            // offset, and it runs when Build calls RunAllocateMemory.
            _managerRam.AddFuncAllocateRam(
                address =>
                {

                    foreach (var program in this._generatorLogic.GetPrograms())
                    {
                        foreach (var innerVariable in program.InputNetworks)
                        {
                            innerVariable.Value.Address = netInputPool.StartingAddress + innerVariable.Key.Offset;
                        }
                    }

                    return address;
                });
        }

        protected override IVariableAddressPacker CreateVariableDescriptorPacker()
        {
            return new DefaultAddressPacker();
        }

        public override IEnumerable<ProgramCode> GetPrograms()
        {
            return _generatorLogic.GetPrograms();
        }

        /// <inheritdoc/>
        public override int Build(MemoryStream stream, int startingAddress,
            IVariableAddressPacker variableDescriptorPacker)
        {
            var bingo = new Bingo(stream, architecture);
            var alignment = architecture.Alignment;

            // Инициализируем ОЗУ (глобальыне переменные)
            _managerRam.RunAllocateGlobal();
            // Инициализируем остальные блоки в ОЗУ
            _managerRam.RunAllocateMemory();

            #region КОНТЕЙНЕРЫ

            var currentAddress = startingAddress;

            var containers = GetContainers().ToList();
            var handler = PrHandler.Create(PrHandlerVersion, containers.Count);

            // Kept as an offset from startingAddress, which is the handler's position within the
            // stream, so Build can return there to patch it.
            var prHandlerAddress = bingo.AllocateObject(handler, ref currentAddress, alignment) - startingAddress;

            foreach (var container in containers)
            {
                // Each container's absolute address is recorded in the handler under its number.
                var address = bingo.AllocateObject(container, ref currentAddress, alignment);
                handler.SetAddressContainer(container.Number, address);
            }

            #endregion

            #region ЛОГИКА, ВИЗУАЛИЗАЦИЯ, ВНУТРЕННИЙ МОДБАС

            // Declared with using at method scope so the visualization buffers stay alive until
            // the deferred writers have run.
            using var streamVisual = new MemoryStream();
            using var writeVisual = new DataWriter();

            // Each Build* call runs now, in list order, advancing currentAddress and reserving
            // RAM; the actions they return write the bytes later in the same order. Changing the
            // list order changes both layout and write order together.
            var builders = new List<Action<Stream, int>>
            {
                BuildLogic(streamVisual, ref currentAddress, alignment, variableDescriptorPacker),
                BuildVisualization(writeVisual, alignment, ref currentAddress),
                BuildMasterModbus(ref currentAddress, alignment),
                BuildDeviceModules(ref currentAddress, alignment)
            };

            foreach (var container in containers)
            {
                // Sync tables are placed after all sections, and their areas are written last to
                // match.
                container.BuildSyncTable(bingo, ref currentAddress);
            }

            // From here on, startingAddress holds the end of the planned image, which is what
            // Build returns.
            startingAddress = currentAddress;

            bingo.Write(handler);

            int i = 0;
            var flashAddress = _flashManager.StartingAddress;

            // Any stops at the first container whose written address, shifted by the flash start,
            // differs from the one recorded in the handler; i advances once per container checked.
            if (containers.Any(container => bingo.Write(container) + flashAddress != handler.AddressContainers[i++]))
            {
                throw new ProgrammableRelayException(Properties.Resources.String53);
            }

            foreach (var builder in builders)
            {
                builder.Invoke(stream, flashAddress);
            }

            #endregion

            foreach (var container in containers)
            {
                bingo.Write(container.GetSyncAreas());
            }

            // The handler is revisited to put the total image length, as a 32-bit unsigned value,
            // at its size field.
            bingo.Position = prHandlerAddress;

            bingo.Insert(
                BitConverter.GetBytes((uint)bingo.Length),
                PrHandler.GetOffsetToSize(architecture),
                SeekOrigin.Current);

            // Position is reset because the CRC offset is applied with SeekOrigin.Current,
            // relative to the handler start.
            bingo.Position = prHandlerAddress;

            // The CRC is computed over the whole stream after the length is in place, so the
            // length is covered; the result is read back from PrHandlerCrc.
            CalculatePrHandlerCrc(stream.ToArray(), _userInterfaceFacade.GetCrcInitialiValue());

            bingo.Insert(
                BitConverter.GetBytes(PrHandlerCrc),
                PrHandler.GetOffsetToCrc32(architecture),
                SeekOrigin.Current);

            return startingAddress;
        }

        internal Action<Stream, int> BuildDeviceModules(ref int currentAddress, int alignment)
        {
            Action<Stream, int> result = null;

            // First throws InvalidOperationException when there are no programs; module data is
            // built against the first program.
            var firstProgram = this._generatorLogic.GetPrograms().Take(1).First();

            foreach (var container in GetContainers().OfType<DeviceModuleContainer>())
            {
                // Each module block starts aligned and holds its structure followed by its
                // parameters, whose addresses are recorded in the container.
                currentAddress += Bingo.GetPadding(currentAddress, alignment);

                var startingAddressModule = currentAddress;

                var moduleInfoFacade = container.ModuleInfoFacade;

                using var memoryStream = new MemoryStream();

                container.ModuleInfoAddress = currentAddress;
                moduleInfoFacade.Structure.Build(memoryStream, ref currentAddress, firstProgram);

                container.ModulePrmAddress = currentAddress;
                moduleInfoFacade.Parameters.Build(memoryStream, ref currentAddress, firstProgram);

                var moduleInfoData = memoryStream.ToArray();

                // Writers are chained with +=, so they run in container order. Each pads the
                // stream the same way and checks that stream position plus flash start equals the
                // planned module address before writing.
                result += (stream, flashAddress) =>
                {
                    var padding = Bingo.GetPadding((int)stream.Position, alignment);
                    Bingo.WritePadding(stream, padding);

                    if (stream.Position + flashAddress != startingAddressModule)
                    {
                        throw new ProgrammableRelayException(Properties.Resources.String29);
                    }

                    stream.Write(moduleInfoData, 0, moduleInfoData.Length);
                };
            }

            // With no module containers, a no-op writer is returned so the caller can invoke it
            // unconditionally.
            return result ?? ((s, a) => { });
        }

        private Action<Stream, int> BuildMasterModbus(ref int currentAddress, int alignment)
        {
            Action<Stream, int> result = null;

            var programs = new List<ProgramCode>(this._generatorLogic.GetPrograms());

            if (programs.Count == 0)
            {
                throw new ProgrammableRelayException(Properties.Resources.String54);
            }

            var firstProgram = programs[0];

            using var enumerator = GetContainers().OfType<ContainerModbusMaster>().GetEnumerator();

            while (enumerator.MoveNext())
            {
                var container = enumerator.Current;

                currentAddress += Bingo.GetPadding(currentAddress, alignment);

                var startingAddressModbusMaster = currentAddress;

                container.SetMasterModbusAddress(currentAddress);

                // The Modbus master info belonging to the container is matched by slot number.
                var masterModbusInfo = _masterModbusList.Find(item => item.SlotNumber == container.SlotNumber);

                using var memoryStream = new MemoryStream();

                masterModbusInfo.Build(memoryStream, ref currentAddress, firstProgram);

                var masterModbusBuffer = memoryStream.ToArray();
                // The RAM this master needs is derived from its serialized buffer by a native
                // call.
                var sizeAllocated = Native.GetMasterModbusSize(masterModbusBuffer, masterModbusBuffer.Length);

                // The temporary area starts at the current RAM cursor, so it must be read before
                // AllocateSize moves the cursor past it; its size is stored as a 16-bit value.
                container.SetAddressTemporaryArea(_managerRam.AddressMemory, (ushort)sizeAllocated);
                _managerRam.AllocateSize(sizeAllocated);

                result += (stream, flashAddress) =>
                {
                    var padding = Bingo.GetPadding((int)stream.Position, alignment);
                    Bingo.WritePadding(stream, padding);

                    if (stream.Position + flashAddress != startingAddressModbusMaster)
                    {
                        throw new ProgrammableRelayException(Properties.Resources.String29);
                    }

                    stream.Write(masterModbusBuffer, 0, masterModbusBuffer.Length);
                };
            }

            return result ?? ((s, a) => { });
        }

        internal Action<Stream, int> BuildVisualization(DataWriter streamVisual, int alignment, ref int currentAddress)
        {
            // Only the first visualization container is used; without one, nothing is placed and a
            // no-op writer is returned.
            var container = (BaseVisualContainer)GetContainers().FirstOrDefault(item => item is BaseVisualContainer);

            if (container == null)
            {
                return (s, a) => { };
            }

            if (_visualRoot == null)
            {
                // A visualization container without a visualization root is treated as an invalid
                // state.
                throw new InvalidOperationException();
            }

            currentAddress += Bingo.GetPadding(currentAddress, alignment);
            container.SetAddressVisualization(currentAddress);

            var addressVisual = currentAddress;

            // BuildToMemory fills the visualization buffer and returns the address just after it.
            currentAddress = _visualRoot.BuildToMemory(streamVisual, currentAddress);

            var paddingVisual = Bingo.GetPadding(currentAddress, alignment);
            currentAddress += paddingVisual;

            var constantAreaSize = _managerConstantMemory.Size;
            // The interpreter constant area follows the padded visualization and spans the
            // constant manager's Size bytes.
            container.SetInterpretatorConstantArea(currentAddress, (ushort)constantAreaSize);
            container.InitializeSyncTable(this);

            currentAddress += constantAreaSize;
            var visualMemory = streamVisual.ToArray();
            // The UI facade decides the scratch RAM size from the visualization bytes and
            // constants; it is then taken from the RAM cursor.
            var allocatedSize = _userInterfaceFacade.GetVisualizationAllocatedSize(visualMemory, _managerConstantMemory.GetBuffer().ToArray());
            container.SetInterpretatorTemporaryArea(_managerRam.AddressMemory, allocatedSize);

            _managerRam.AllocateSize(allocatedSize);

            return (stream, flashAddress) =>
            {
                var padding = Bingo.GetPadding((int)stream.Position, alignment);
                Bingo.WritePadding(stream, padding);

                if (stream.Position + flashAddress != addressVisual)
                {
                    throw new ProgrammableRelayException(Properties.Resources.String29);
                }

                // Reproduces the planned layout: visualization bytes, the same padding, then the
                // constant area.
                streamVisual.WriteTo(stream);
                Bingo.WritePadding(stream, paddingVisual);
                _managerConstantMemory.WriteTo(stream);
            };
        }

        protected internal override IEnumerable<BaseVariable> CreateVariablesByInputDescriptions()
        {
            var ioVariables = _generatorLogic._ioVariables;

            // Base inputs come first, followed by extension module inputs, each module description
            // paired with its structure cast to IDeviceModuleInfo.
            return ioVariables.CreateVariablesByInputDescriptions()
                              .Concat(
                                  ioVariables.CreateDeviceExtensionInputVariables(
                                      _deviceModuleInfos.Select(
                                          item => (item.Description, ((IDeviceModuleInfo) item.Structure)))
                                      ));
        }

        protected internal override IEnumerable<BaseVariable> CreateVariablesByOutputDescriptions()
        {
            var ioVariables = _generatorLogic._ioVariables;

            // Outputs are composed the same way: base outputs, then extension module outputs.
            return ioVariables.CreateVariablesByOutputDescriptions()
                              .Concat(
                                  ioVariables.CreateDeviceExtensionOutputVariables(
                                      _deviceModuleInfos.Select(
                                          item => (item.Description, ((IDeviceModuleInfo)item.Structure)))
                                  ));
        }

        public IEnumerable<MasterModbusInfo> GetMasterModbusCollection()
        {
            return _masterModbusList;
        }

        public IEnumerable<ExtensionModuleInfo> GetDeviceModules()
        {
            return _deviceModuleInfos;
        }
    }
}
