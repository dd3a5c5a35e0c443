/*
 * Wraps an inner GeneratorDefault and delegates most work to it: variables, memory pools, program
 * creation, CRC and project-hash checks. The wrapper keeps its own RAM manager, global variable
 * dictionary and a lazily built list of device containers. Initialize reads those containers,
 * which builds them on first use, and requires a logic container. It then registers RAM-allocation
 * callbacks for input, clock, Lora and output variables, in that order. BuildLogic writes the
 * logic image to its own stream and returns a writer that later copies that image into the final
 * stream at a checked address.
 */
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Factories;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Генератор для device-описания, сложенного из компонентов
    /// </summary>
    public abstract class CompositeGenerator : Generator
    {
        private readonly IGeneratorFacade _generatorFacade;

        /// <summary>
        /// Every RAM-allocation callback registered in Initialize and in the clock and Lora helpers
        /// goes to this manager; GetUsedRam reports its Reserved value and GetManagerRam exposes
        /// the manager itself.
        /// </summary>
        protected readonly BaseMemoryManager _managerRam;

        /// <summary>
        /// The inner generator behind most overrides in this class; whatever it reports (counts,
        /// CRC, variables, program) is what this class reports.
        /// </summary>
        protected readonly GeneratorDefault _generatorLogic;

        /// <summary>
        /// Wrapped in Lazy so CreateContainers runs once, on the first access from either
        /// Initialize or GetContainers, and reads the device description at that moment rather than
        /// at construction.
        /// </summary>
        private readonly Lazy<List<BaseContainer>> _lazyContainers;

        /// <summary>
        /// Assigned at most once, through SetVisualRoot.
        /// </summary>
        protected IVisualObject _visualRoot;

        protected internal readonly GlobalVariableDictionary _globalVariableDictionary;

        /// <summary>
        /// Retain space is reported only if the device architecture has a Retain storage
        /// description with a positive Size. No such description, or Size 0 or less, gives 0;
        /// otherwise the inner generator's figure is returned unchanged.
        /// </summary>
        public override int ReservedRetain
        {
            get
            {
                var storageDescription = this._generatorLogic.DeviceDescription.Architecture.StorageDescriptions
                    .FirstOrDefault(item => item.StorageType == StorageType.Retain);

                if (storageDescription != null)
                {
                    if (storageDescription.Size <= 0)
                    {
                        return 0;
                    }

                    return this._generatorLogic.ReservedRetain;
                }
                else
                {
                    return 0;
                }
            }
        }

        public GeneratorDefault GeneratorLogic => this._generatorLogic;

        public GlobalVariableDictionary GlobalVariableDictionary => this._globalVariableDictionary;

        public override int UsedCountFB => this._generatorLogic.UsedCountFB;

        public override int UsedCountVariable => this._generatorLogic.UsedCountVariable;

        /// <summary>
        /// A null generatorFacade throws ArgumentNullException before any other field is set. The
        /// inner generator gets the same parameters factory, facade and storage resolver, plus a
        /// new InstanceMapBuilder.
        /// </summary>
        protected CompositeGenerator(BaseGeneratorParametersFactory parametersFactory, IGeneratorFacade generatorFacade, BaseMemoryManager memoryManager, IDetermineStorageByReferences determineStorageByVariableReference)
            : base(parametersFactory, determineStorageByVariableReference)
        {
            this._generatorFacade = generatorFacade ?? throw new ArgumentNullException(nameof(generatorFacade));
            this._managerRam = memoryManager;
            // The inner generator is given this composite as its Parent.
            this._generatorLogic = new GeneratorDefault(parametersFactory, generatorFacade, determineStorageByVariableReference, new InstanceMapBuilder()) { Parent = this };
            this._globalVariableDictionary = new GlobalVariableDictionary();
            // Only the factory is stored here; no container is created until the Lazy value is
            // first read.
            this._lazyContainers = new Lazy<List<BaseContainer>>(() => this.CreateContainers().ToList());
        }

        public override uint PrHandlerCrc => _generatorLogic.PrHandlerCrc;

        protected internal override MemoryPool GetMemoryPool(StorageType storageType)
        {
            return this._generatorLogic.GetMemoryPool(storageType);
        }

        public sealed override int GetUsedRam()
        {
            return this._managerRam.Reserved;
        }

        /// <summary>
        /// Each prototype from the device family is initialized with this generator before it is
        /// asked for its real containers. Because of SelectMany, one prototype can expand to
        /// several containers or to none.
        /// </summary>
        private IEnumerable<BaseContainer> CreateContainers()
        {
            var containerNumber = 0;
            foreach (var container in this._deviceDescription.DeviceFamily.CreatePrototypeContainers().SelectMany(item =>
                    {
                        item.Initialize(this);
                        return item.GetRealContainers(this);
                    }))
            {
                // Numbers run from 0 across all prototypes together. For example, if two
                // prototypes yield 2 and 1 real containers, the three containers get Numbers 0, 1
                // and 2.
                container.Number = containerNumber++;
                yield return container;
            }
        }

        /// <summary>
        /// The order of steps matters: the logic container must exist before any allocation is
        /// registered. Inputs are registered first, then clock storage, then Lora storage, then
        /// outputs, so the RAM manager receives the callbacks in that order.
        /// </summary>
        public override void Initialize()
        {
            // Only the first container that implements ILogicContainer is used. Having none is
            // treated as an unsupported target.
            var logicContainer = this._lazyContainers.Value.OfType<ILogicContainer>().FirstOrDefault();
            if (logicContainer == null)
            {
                throw new NotSupportedException(Resources.ContainerProgramNotFoundInTarget);
            }

            logicContainer.ProgramDescriptor = this._generatorLogic.ProgramDescriptor;
            // Each input variable adds a RAM callback that allocates the variable in its pool and
            // returns the address it was given, unchanged.
            AllocateInputVariables(
                (
                    BaseVariable variable,
                    MemoryPool pool) =>
                    {
                        this._managerRam.AddFuncAllocateRam(address =>
                        {
                            pool.Allocate(variable); // with additional memory allocation
                            return address;
                        });
                    });

            this.AllocateClockStorage();
            this.AllocateLoraStorage();

            // Output callbacks follow the same pattern as the input callbacks. The returned count
            // is the number of output variables, which is used just below.
            var outputVariableCount = AllocateOutputVariables(
                (
                    BaseVariable variable,
                    MemoryPool pool) =>
                {
                    this._managerRam.AddFuncAllocateRam(address =>
                    {
                        pool.Allocate(variable); // with additional memory allocation
                        return address;
                    });
                });

            // The flag array has one slot per output variable counted above, so it must be created
            // only after the outputs have been allocated.
            this._generatorLogic.IsOutputUsed = new bool[outputVariableCount];
        }

        /// <summary>
        /// Variables are built from the input descriptions and passed, together with the inner
        /// generator and the callback, to the base overload.
        /// </summary>
        protected internal sealed override void AllocateInputVariables(Action<BaseVariable, MemoryPool> allocateAddress)
        {
            var variables = CreateVariablesByInputDescriptions();
            AllocateInputVariables(variables, this._generatorLogic, allocateAddress);
        }

        /// <summary>
        /// The same as the input case, except that the base overload's count of output variables is
        /// returned to Initialize.
        /// </summary>
        protected internal sealed override int AllocateOutputVariables(Action<BaseVariable, MemoryPool> allocateAddress)
        {
            var variables = CreateVariablesByOutputDescriptions();
            return AllocateOutputVariables(variables, this._generatorLogic, allocateAddress);
        }

        /// <summary>
        /// A device without a Clock pool skips this step entirely. Otherwise each clock variable
        /// reserves space for its template in the pool and is registered with the inner generator
        /// at once; its address is only set later, in the RAM callback.
        /// </summary>
        protected internal override void AllocateClockStorage()
        {
            var pool = this.GetMemoryPool(StorageType.Clock);
            if (pool == null)
            {
                return;
            }

            // The enumeration is turned into an array once, so the callback below updates the same
            // variable objects that were just reserved and added.
            var clockVariables = this._generatorLogic.CreateClockVariables().ToArray();
            foreach (var tuple in clockVariables)
            {
                var variable = tuple.Key;

                pool.ReserveVariable(variable.Template);
                this._generatorLogic.AddVariable(variable);
            }

            // StartingAddress is read when the callback runs, not when it is registered.
            this._managerRam.AddFuncAllocateRam(address =>
            {
                var startingAddress = pool.StartingAddress;
                foreach (var tuple in clockVariables)
                {
                    var key = tuple.Key;
                    var offsetAddress = tuple.Value;

                    // Each address is the pool start plus the offset paired with the variable. For
                    // example, a start of 256 and an offset of 4 give address 260.
                    key.Address = startingAddress + offsetAddress;
                }

                return address;
            });
        }

        /// <summary>
        /// This mirrors AllocateClockStorage, but uses the Lora pool and the inner generator's Lora
        /// variables; it does nothing if the device has no Lora pool.
        /// </summary>
        protected internal override void AllocateLoraStorage()
        {
            var pool = this.GetMemoryPool(StorageType.Lora);
            if (pool == null)
            {
                return;
            }

            var loraVariables = this._generatorLogic.CreateLoraVariables().ToArray();
            foreach (var tuple in loraVariables)
            {
                var variable = tuple.Key;

                pool.ReserveVariable(variable.Template);
                this._generatorLogic.AddVariable(variable);
            }

            this._managerRam.AddFuncAllocateRam(address =>
            {
                var startingAddress = pool.StartingAddress;
                foreach (var tuple in loraVariables)
                {
                    var key = tuple.Key;
                    var offsetAddress = tuple.Value;

                    key.Address = startingAddress + offsetAddress;
                }

                return address;
            });
        }

        /// <summary>
        /// Program creation, variable creation, memory-pool lookup, CRC and hash checks all forward
        /// directly to the inner generator.
        /// </summary>
        public override ProgramCode CreateProgram()
        {
            return this._generatorLogic.CreateProgram();
        }

        public override BaseVariable CreateVariable(VariableType valueType, StorageType storageType)
        {
            return this._generatorLogic.CreateVariable(valueType, storageType);
        }

        public override DeviceArrayVariable CreateArrayVariable(ArrayType arrayType, StorageType storageType)
        {
            return this._generatorLogic.CreateArrayVariable(arrayType, storageType);
        }

        public override BaseVariable CreateNetworkVariable(VariableType valueType, StorageType storageType, int offset)
        {
            return this._generatorLogic.CreateNetworkVariable(valueType, storageType, offset);
        }

        /// <summary>
        /// The logic is built into streamLogic right away, and currentAddress advances by ref to
        /// the address BuildPartLogic returns. The caller gets back a writer to run later against
        /// the final image stream.
        /// </summary>
        protected Action<Stream, int> BuildLogic(MemoryStream streamLogic, ref int currentAddress, int alignment, IVariableAddressPacker variableDescriptorPacker)
        {
            // This captures the address where the logic was placed, before currentAddress moves
            // past it.
            var addressLogic = currentAddress;
            currentAddress = BuildPartLogic(streamLogic, currentAddress, variableDescriptorPacker);
            return
                (
                    Stream stream,
                    int flashAddress) =>
                {
                    // Padding first aligns the stream position to the given alignment. The aligned
                    // position plus flashAddress must then equal the address captured at build
                    // time; any mismatch throws instead of writing logic at a shifted location.
                    var padding = Bingo.GetPadding((int)stream.Position, alignment);
                    Bingo.WritePadding(stream, padding);
                    if (stream.Position + flashAddress != addressLogic)
                    {
                        throw new ProgrammableRelayException(Resources.String29);
                    }

                    streamLogic.WriteTo(stream);
                };
        }

        /// <summary>
        /// This is virtual so subclasses can change how the logic part is built; by default the
        /// inner generator writes it and returns the next free address.
        /// </summary>
        protected internal virtual int BuildPartLogic(MemoryStream streamLogic, int currentAddress, IVariableAddressPacker variableDescriptorPacker)
        {
            return this._generatorLogic.Build(streamLogic, currentAddress, variableDescriptorPacker);
        }

        public BaseMemoryManager GetManagerRam()
        {
            return this._managerRam;
        }

        /// <summary>
        /// Метод для получения всех переменных
        /// </summary>
        /// <returns>Коллекция всех переменных</returns>
        public override IEnumerable<BaseVariable> GetVariables()
        {
            return this._generatorLogic.GetVariables();
        }

        public IEnumerable<BaseContainer> GetContainers()
        {
            return this._lazyContainers.Value;
        }

        /// <summary>
        /// A second call throws InvalidOperationException even when the argument is null, because
        /// that check runs first; a null on the first call throws ArgumentNullException.
        /// </summary>
        public void SetVisualRoot(IVisualObject visualRoot)
        {
            if (this._visualRoot != null)
            {
                throw new InvalidOperationException();
            }

            this._visualRoot = visualRoot ?? throw new ArgumentNullException(nameof(visualRoot));
        }

        public override bool EqualsProjectHash(uint hash)
        {
            return this._generatorLogic.EqualsProjectHash(hash);
        }

        /// <inheritdoc/>
        public override void CalculatePrHandlerCrc(IList<byte> data, uint initValue)
        {
            this._generatorLogic.CalculatePrHandlerCrc(data, initValue);
        }

        public override void ReserveMemoryBlock(StorageType storageType, int size)
        {
            this._generatorLogic.ReserveMemoryBlock(storageType, size);
        }
    }
}
