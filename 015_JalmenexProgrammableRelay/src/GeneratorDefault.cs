/*
 * Produces the image for a logic program set. Variables are created through a factory into the
 * generator's memory pools and registered by id, and programs are created with the architecture's
 * stack settings. Build first walks a cursor over the planned layout and stores each section's
 * packed address in the descriptor. The layout is: optional descriptor, constant data, variable
 * map, output-usage map, instance map, program lines, then retain and temporal initial data. Only
 * then does it write the sections in the same order, so the descriptor is written first but
 * completed last. The written length is checked against the planned span before a checksum is
 * appended.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalmenex.ProgrammableRelay.Factories;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Разработчик программы для модуля
    /// </summary>
    public sealed class GeneratorDefault : Generator
    {
        #region FIELDS

        private readonly Jalmenex.ProgrammableRelay.Structures.ProgramDescriptor _programDescriptor;
        private readonly Jalmenex.ProgrammableRelay.Helper.IGeneratorFacade _generatorFacade;
        private readonly BaseInstanceMapBuilder _instanceMapBuilder;
        /// <summary>
        /// When false, the descriptor is neither sized, written nor given its length field, and
        /// constant data starts directly at the starting address.
        /// </summary>
        private readonly bool _isWriteDescriptor;
        private readonly IVariableFactory _variableFactory;

        #endregion

        internal Jalmenex.ProgrammableRelay.Structures.ProgramDescriptor ProgramDescriptor => _programDescriptor;

        public GeneratorDefault(BaseGeneratorParametersFactory parametersFactory,
            Jalmenex.ProgrammableRelay.Helper.IGeneratorFacade generatorFacade,
            IDetermineStorageByReferences determineStorageByVariableReference,
            BaseInstanceMapBuilder instanceMapBuilder,
            bool isWritedDescriptor = true)
            : base(parametersFactory, determineStorageByVariableReference)
        {
            if (parametersFactory == null)
            {
                throw new ArgumentNullException(nameof(parametersFactory));
            }

            _variableFactory = parametersFactory.CreateVariableFactory();
            _programDescriptor = parametersFactory.CreateProgramDescriptor();
            _generatorFacade = generatorFacade ?? throw new ArgumentNullException(nameof(generatorFacade));
            _instanceMapBuilder = instanceMapBuilder;
            _isWriteDescriptor = isWritedDescriptor;
        }

        #region Create[...]

        public override BaseVariable CreateVariable(VariableType valueType, StorageType storageType)
        {
            var result = _variableFactory.CreateVariable(
                GetMemoryPool(storageType),
                valueType,
                _managerVariableId.GetNextId());

            this.variables.Add(result.Id, result);

            return result;
        }

        public override DeviceArrayVariable CreateArrayVariable(ArrayType arrayType, StorageType storageType)
        {
            // The id is drawn before the factory call, as in the other Create methods, so ids
            // follow creation order.
            int id = _managerVariableId.GetNextId();
            var result = _variableFactory.CreateArrayVariable(
                GetMemoryPool(storageType),
                arrayType,
                id);

            this.variables.Add(
                result.Id,
                result);
            return result;
        }

        public override BaseVariable CreateNetworkVariable(VariableType valueType, StorageType storageType, int offset)
        {
            var result = _variableFactory.CreateNetworkVariable(
                GetMemoryPool(storageType),
                valueType,
                _managerVariableId.GetNextId(),
                offset);

            this.variables.Add(result.Id, result);
            return result;
        }

        /// <summary>
        /// Создает новую программу
        /// </summary>
        /// <returns>Созданная программа</returns>
        public override ProgramCode CreateProgram()
        {
            // Stack cell size and depth come from the architecture; adding the program to
            // _programs is what makes GetPrograms and Build include it.
            var program = new ProgramCode(this, _deviceDescription.Architecture.StackCellSize);
            program.Stack.Depth = _deviceDescription.Architecture.StackDepth;
            this._programs.Add(program);

            return program;
        }

        #endregion

        public override IEnumerable<ProgramCode> GetPrograms()
        {
            return _programs;
        }

        #region BUILD METHODS

        /// <summary>
        /// Получить содержимое сетевых входов (которые "unused")
        /// </summary>
        private byte[] GetNetworkStorageData(int sizeNetInput)
        {
            // Returns exactly sizeNetInput bytes holding each program's network input initial
            // values at their offsets. Bytes no input covers stay zero, and a later program
            // overwrites an earlier one at the same offset.
            if (sizeNetInput < 0)
            {
                throw new InvalidOperationException();
            }

            if (sizeNetInput == 0)
            {
                return new byte[0];
            }

            var bytes = new byte[sizeNetInput];

            _programs.ForEach(
                program =>
                    {
                        if (program.InputNetworks.Count <= 0)
                        {
                            return;
                        }

                        foreach (var networkDef in program.InputNetworks)
                        {
                            var vInput = networkDef.Value;

                            var valueInBytes = VariableValueConverter.Instance.ConvertFrom(vInput.Value, vInput.Template.ValueType);
                            // ConstrainedCopy throws rather than writing partially when offset
                            // plus value length exceeds the buffer; a 2-byte value at offset 4
                            // fills bytes 4 and 5 of an 8-byte buffer.
                            Array.ConstrainedCopy(valueInBytes, 0, bytes, networkDef.Key.Offset, valueInBytes.Length);
                        }
                    }
                );

            return bytes;
        }

        public override int Build(MemoryStream stream, int startingAddress, IVariableAddressPacker descriptorAddressPacker)
        {
            // currentAddress is the absolute address of the next planned byte; every
            // AllocateObject call below advances it past the placed object.
            var currentAddress = startingAddress;
            var alignment = architecture.Alignment;

            var bingo = _generatorFacade.CreateBingo(stream);

            int sizeDescriptor = 0;

            if (_isWriteDescriptor)
            {
                sizeDescriptor = bingo.SizeOf(_programDescriptor, out int descriptorAlignment);

                // The descriptor is padded using both its own alignment and the architecture's
                // before its size is added.
                currentAddress += Bingo.GetPadding(currentAddress, descriptorAlignment, alignment);
                currentAddress += sizeDescriptor;
            }

            var startingAddressAfterDescriptor = startingAddress + sizeDescriptor;
            // Constant pool data is built for the position just after the descriptor; the argument
            // is the distance from the pool's own starting address to that position.
            var constantVariablesData = BuildMemory(startingAddressAfterDescriptor - GetMemoryPool(StorageType.Constant).StartingAddress);
            currentAddress += constantVariablesData.Length;

            var variablesMap = BuildVariablesMap(descriptorAddressPacker);
            // Each map is placed at the cursor, and its address, packed as Constant storage, is
            // stored in the descriptor.
            this._programDescriptor.variablesMap = descriptorAddressPacker.PackAddress(bingo.AllocateObject(variablesMap, ref currentAddress, alignment), StorageType.Constant);

            var outputsUsageMap = BuildOutputUsageMap();
            this._programDescriptor.outputsUsageMap = descriptorAddressPacker.PackAddress(bingo.AllocateObject(outputsUsageMap, ref currentAddress, alignment), StorageType.Constant);

            var instancesMap = _instanceMapBuilder.Build(this, descriptorAddressPacker);
            this._programDescriptor.instancesMap = descriptorAddressPacker.PackAddress(bingo.AllocateObject(instancesMap, ref currentAddress, alignment), StorageType.Constant);

            // Program lines are built with the address at which they are about to be placed.
            var programLines = BuildProgramLines(currentAddress, descriptorAddressPacker);
            this._programDescriptor.programLines = descriptorAddressPacker.PackAddress(bingo.AllocateObject(programLines, ref currentAddress, alignment), StorageType.Constant);

            // Retain data precedes temporal data, and each records its start in the descriptor's
            // memory initializers.
            var retainData = InitializeRetainStorage(alignment, ref currentAddress);
            var temporalData = InitializeTemporaryStorage(alignment, ref currentAddress);

            // Writes follow exactly the planning order above; any divergence shows up in the
            // length check below.
            if (_isWriteDescriptor)
            {
                bingo.Write(_programDescriptor);
            }

            bingo.Write(constantVariablesData);
            bingo.Write(variablesMap);
            bingo.Write(outputsUsageMap);
            bingo.Write(instancesMap);
            bingo.Write(programLines);

            if (retainData.Count > 0)
            {
                bingo.Write(retainData);
            }

            if (temporalData.Count > 0)
            {
                bingo.Write(temporalData);
            }

            if (_isWriteDescriptor)
            {
                // With a descriptor, the first four bytes of the stream are overwritten with a
                // value derived from the stream length.
                stream.Seek(0, SeekOrigin.Begin);
                stream.Write(BitConverter.GetBytes(stream.Length + 2), 0, 4);
            }

            // The written byte count must equal the planned span from startingAddress to
            // currentAddress; otherwise planning and writing disagree and generation fails.
            if (bingo.Length != currentAddress - startingAddress)
            {
                throw new ProgrammableRelayException(Properties.Resources.String52);
            }

            // GetBuffer exposes the stream's underlying array, which can be longer than the data,
            // so the checksum is limited to stream.Length bytes.
            var crcBytes = BitConverter.GetBytes(Checksum(stream.GetBuffer(), 0, (int)stream.Length));
            bingo.Insert(crcBytes, 0, SeekOrigin.End);

            return startingAddress + (int)bingo.Position;
        }

        #endregion

        protected override IVariableAddressPacker CreateVariableDescriptorPacker()
        {
            return new Jalmenex.ProgrammableRelay.Helper.DefaultAddressPacker();
        }

        protected internal override IEnumerable<BaseVariable> CreateVariablesByInputDescriptions()
        {
            return _ioVariables.CreateVariablesByInputDescriptions();
        }

        protected internal override IEnumerable<BaseVariable> CreateVariablesByOutputDescriptions()
        {
            return _ioVariables.CreateVariablesByOutputDescriptions();
        }

        /// <summary>
        /// Lays out the retain area as network input data first and the pool's bytes after it. This
        /// matches the NetInput-sized block that GeneratorSeries200 reserves at the start of the
        /// retain pool.
        /// </summary>
        private IReadOnlyList<byte> InitializeRetainStorage(int alignment, ref int cursor)
        {
            var pool = GetMemoryPool(StorageType.Retain);

            if (pool == null)
            {
                return Array.Empty<byte>();
            }

            var poolBytes = pool.GetBytes();
            // A missing or negative NetInput size counts as zero.
            var netSize = Math.Max(_deviceDescription.Architecture.StorageDescriptions.Find(item => item.StorageType == StorageType.NetInput)?.Size ?? 0, 0);
            var poolSize = pool.Size;

            // A negative pool size means the size follows the pool contents. For example, netSize
            // 16 and pool size 64 with 40 bytes of contents give an 80-byte buffer: network data
            // at 0..15, contents at 16..55, zeros after.
            var retainData = new byte[(poolSize < 0 ? poolBytes.Length : poolSize) + netSize];

            // Fails when the buffer is shorter than the pool contents, which needs a declared pool
            // size below the content length.
            if (retainData.Length < poolBytes.Length)
            {
                throw new GeneratorException(Properties.Resources.OutOfRetain);
            }

            Array.ConstrainedCopy(poolBytes, 0, retainData, netSize, poolBytes.Length);

            var bytesToWrite = GetNetworkStorageData(netSize);

            if (bytesToWrite.Length > 0)
            {
                Array.ConstrainedCopy(bytesToWrite, 0, retainData, 0, bytesToWrite.Length);
            }

            // The area is aligned and its start stored in memory initializer slot 3 before the
            // cursor moves past it.
            cursor += Bingo.GetPadding(cursor, alignment);
            this._programDescriptor.memoryInitializers[3] = cursor;
            cursor += retainData.Length;

            return retainData;
        }

        private IReadOnlyList<byte> InitializeTemporaryStorage(int alignment, ref int cursor)
        {
            var storageBytes = GetMemoryPool(StorageType.Temporal).GetBytes();

            // An empty temporal pool takes no space and leaves its initializer slot untouched.
            if (storageBytes.Length == 0)
            {
                return Array.Empty<byte>();
            }

            cursor += Bingo.GetPadding(cursor, alignment);
            this._programDescriptor.memoryInitializers[2] = cursor;
            cursor += storageBytes.Length;

            return storageBytes;
        }
    }
}
