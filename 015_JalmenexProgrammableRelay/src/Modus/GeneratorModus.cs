/*
 * Lays out input, output and clock variables for a list of described modules. Initialize first
 * builds a per-slot input/output address map, then allocates input variables, optional clock
 * variables and output variables plus a buzzer output. Each address comes from a memory pool's
 * starting address plus a fixed offset or a running total. The map must exist before either
 * allocation, since both read each module's start address from it. The constructor moves the flash
 * manager address past the packed program descriptor. Build and packer creation throw
 * NotSupportedException.
 */
namespace Jalmenex.ProgrammableRelay.Modus {
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Jalmenex.ProgrammableRelay.Factories;
    using Jalmenex.ProgrammableRelay.Interfaces;

    using Bingo = BinaryPacking.BinaryPackConvert;

    /// <summary>
    /// This generator build parameters, module descriptors, variables for modification architecure
    /// </summary>
    public sealed class GeneratorModus : Generator {
        private ModuleDescription[] Modules {
            get {
                return this.modules;
            }
        }

        /// <summary>
        /// Module descriptions in slot order: index i matches map entry i here and device number i
        /// + 1 in the initialization parameters.
        /// </summary>
        private readonly ModuleDescription[] modules;

        /// <summary>
        /// Null until Initialize builds it; both allocation methods index into it.
        /// </summary>
        private MapInputOutput mapInputOutput;

        /// <summary>
        /// Created only by AllocateOutputVariables, so GetBuzzer needs that call to have run first.
        /// </summary>
        private Variable buzzer;

        private readonly ProgramDescriptor programDescriptor;

        public override Dictionary<StorageType, MemoryPool> MemoryPools {
            get {
                return this.memoryPools;
            }
        }

        public GeneratorModus(
            BaseGeneratorParametersFactory parametersFactory,
            ModuleDescription[] modules,
            Generator parentGenerator = null)
            : base(parametersFactory, parentGenerator) {
            this.modules = modules;
            this._ioVariables = parametersFactory.CreateIOVariablesSource(this.managerVariableId);
            // The descriptor is sized by the device's module slot count, not by the number of
            // supplied modules.
            this.programDescriptor = new ProgramDescriptor(this._deviceDescription.ModulesCount);
            // Later flash data starts after the program descriptor, whose packed size depends on
            // the target architecture.
            this._flashManager.Address += Bingo.SizeOf(this.programDescriptor, this.architecture);
        }

        public override void Initialize() {
            this.mapInputOutput = BuildMapInputOutput();

            this.AllocateInputVariables();

            MemoryPool clockPool;

            // A device without a clock pool gets no clock variables, and allocation continues with
            // outputs.
            if (this.memoryPools.TryGetValue(StorageType.Clock, out clockPool)) {
                clockPool.Reserve(4);

                // The address is a fixed offset from the pool start and is set directly; it is not
                // taken from the Reserve call above.
                var crystalAddress = new Variable(
                    new VariableTemplate(VariableType.Long, StorageType.Clock),
                    this.managerVariableId.GetNextVariableId()) { Address = clockPool.StartingAddress + 9 };

                this.AddVariable(crystalAddress);

                clockPool.Reserve(1);

                var rounderAddress = new Variable(
                    new VariableTemplate(VariableType.Byte, StorageType.Clock),
                    this.managerVariableId.GetNextVariableId()) { Address = clockPool.StartingAddress + 3 };

                this.AddVariable(rounderAddress);
            }

            // The count covers base and module outputs but not the buzzer, which is added after it
            // is summed.
            var outputVariablesCount = this.AllocateOutputVariables();
            this.isOutputUsed = new bool[outputVariablesCount];
        }



        /// <summary>
        /// The caller's allocateAddress argument is ignored. Base input variables are packed back
        /// to back from the input pool start: sizes a and b from start S give addresses S and S +
        /// a.
        /// </summary>
        protected internal override void AllocateInputVariables(Action<Variable, MemoryPool> allocateAddress = null) {

            int addressI = this.memoryPools[StorageType.Input].StartingAddress;

            base.AllocateInputVariables((variable, pool) => {
                variable.Address = addressI;
                addressI += Architecture.SizeOf(variable.Template.ValueType);
            });

            int i = 0;

            // Module inputs go at each module's mapped address rather than after the base
            // variables. The Reserve call only keeps the pool's accounting in step.
            foreach (ModuleDescription moduleDescription in this.Modules) {
                var address = mapInputOutput.Modules[i++].addressInput;

                for (int j = 0; j < moduleDescription.InputCount; j++) {
                    this.memoryPools[StorageType.Input]
                        .Reserve(Architecture.SizeOf(moduleDescription.TypeInput));

                    var variable = new Variable(
                        new VariableTemplate(moduleDescription.TypeInput, StorageType.Input),
                        this.managerVariableId.GetNextVariableId()) { Address = address };

                    this.AddVariable(variable);
                    // With three 2-byte inputs mapped at 0x40, the addresses are 0x40, 0x42 and
                    // 0x44.
                    address += Architecture.SizeOf(variable.Template.ValueType);
                } // end for (int j = 0; j < moduleDescription.InputCount; j++)                
            }
        }


        /// <summary>
        /// This mirrors the input allocation for the output pool, and the allocateAddress argument
        /// is likewise ignored.
        /// </summary>
        protected internal override int AllocateOutputVariables(Action<Variable, MemoryPool> allocateAddress = null) {
            int addressO = this.memoryPools[StorageType.Output].StartingAddress;

            var outputVariablesCount = base.AllocateOutputVariables((variable, pool) => {
                variable.Address = addressO;
                addressO += Architecture.SizeOf(variable.Template.ValueType);
            });

            
            //register output devices modules
            int i = 0;

            foreach (ModuleDescription moduleDescription in this.Modules) {
                // Every module's OutputCount is added, including modules whose count is zero.
                outputVariablesCount += moduleDescription.OutputCount;
                var address = this.mapInputOutput.Modules[i++].addressOutput;

                for (int j = 0; j < moduleDescription.OutputCount; j++) {
                    this.memoryPools[StorageType.Output]
                        .Reserve(Architecture.SizeOf(moduleDescription.TypeOutput));

                    var variable = new Variable(
                        new VariableTemplate(moduleDescription.TypeOutput, StorageType.Output),
                        this.managerVariableId.GetNextVariableId()) { Address = address };

                    this.AddVariable(variable);
                    address += Architecture.SizeOf(moduleDescription.TypeOutput);
                } // end for (int j = 0; j < moduleDescription.OutputCount; j++)               
            }

            // The buzzer address is the output pool start plus a device-specific offset,
            // independent of the module layout.
            this.buzzer = new Variable(
                new VariableTemplate(VariableType.UInt, StorageType.Output),
                this.managerVariableId.GetNextVariableId())
                {
                    Address =
                        this.memoryPools[StorageType.Output].StartingAddress
                        + OutputDescriptor.GetOffsetBuzzer(this._deviceDescription)
                };

            this.AddVariable(this.buzzer);

            return outputVariablesCount;
        }

        /// <summary>
        /// Returns the buzzer's ID, which other code can use to refer to it.
        /// </summary>
        public int GetBuzzer() {
            return this.buzzer.Id;
        }

        public override IEnumerable<ProgramCode> GetPrograms() {
            return this._programs;
        }

        public override int Build(MemoryStream stream, int startingAddress, IDescriptorAddressPacker variableDescriptorPacker) {
            throw new NotSupportedException();
        }
        protected override IDescriptorAddressPacker CreateVariableDescriptorPacker() {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each module's ini items are tagged with a 1-based device number in module order. A
        /// module with no items still uses up a number, so modules with 2, 0 and 1 items produce
        /// numbers 1, 1 and 3.
        /// </summary>
        private InitializeParameters BuildInitializeParameters() {
            var initializeParameters = new InitializeParameters();
            var parameterInis = new List<ParameterIni>();
            byte deviceNumber = 1;

            foreach (var moduleDescription in this.Modules) {
                moduleDescription.listParametersIni.ForEach(
                    item => parameterInis.Add(new ParameterIni(deviceNumber, item)));

                deviceNumber++;
            }

            initializeParameters.parameters = parameterInis.ToArray();

            return initializeParameters;
        }

        /// <summary>
        /// Builds one entry per device slot. Input and output starts are the descriptor offsets
        /// plus the pool starts. A module with inputs takes the current input start and its packed
        /// size, and the start then advances by that size; outputs work the same way. A module
        /// without inputs or outputs leaves those fields at their defaults and does not move the
        /// start.
        /// </summary>
        private MapInputOutput BuildMapInputOutput() {
            MapInputOutput result = new MapInputOutput(this._deviceDescription.ModulesCount);

            int startAddressInput = InputDescriptor.GetStartAddressModuleInput(_deviceDescription, this.architecture)
                + this.memoryPools[StorageType.Input].StartingAddress;

            int startAddressOutput = OutputDescriptor.GetStartAddressModuleOutput(_deviceDescription, this.architecture)
                + memoryPools[StorageType.Output].StartingAddress;

            for (int i = 0; i < result.Modules.Length; i++) {
                MapModule mapModule = new MapModule();

                // Slots beyond the supplied modules get all-zero entries.
                if (i < this.Modules.Length) {
                    // modul with supporting

                    if (this.Modules[i].InputCount > 0) {
                        ModuleInput moduleInput
                            = new ModuleInput(this.Modules[i].InputCount * Architecture.SizeOf(this.Modules[i].TypeInput));

                        mapModule.addressInput = startAddressInput;
                        mapModule.sizeInput = (byte)Bingo.SizeOf(moduleInput, architecture);

                        startAddressInput += mapModule.sizeInput;
                    }

                    if (this.Modules[i].OutputCount > 0) {
                        ModuleOutput moduleOutput
                            = new ModuleOutput(this.Modules[i].OutputCount * Architecture.SizeOf(this.Modules[i].TypeOutput));

                        mapModule.addressOutput = startAddressOutput;
                        mapModule.sizeOutput = (byte)Bingo.SizeOf(moduleOutput, architecture);

                        startAddressOutput += mapModule.sizeOutput;
                    }

                    result.Modules[i] = mapModule;

                } else {
                    // modul no supporting

                    mapModule.addressInput = 0;
                    mapModule.sizeInput = 0;
                    mapModule.addressOutput = 0;
                    mapModule.sizeOutput = 0;
                }

                // Every slot is assigned here, including unsupported ones; supported slots were
                // already assigned above.
                result.Modules[i] = mapModule;
            } // end

            return result;
        }
    } // end GenaratorModus
}
