using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalmenex.ProgrammableRelay.BoundaryObjects;
using Jalmenex.ProgrammableRelay.Events;
using Jalmenex.ProgrammableRelay.Factories;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Series200;
using Jalmenex.ProgrammableRelay.Structures;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Генератор пользовательских программ и памяти данных
    /// для программируемých контроллеров Новой линейки.
    /// </summary>
    public abstract class Generator
    {
        internal const string DayVariableName = "RTC.Day";

        public const string SecondVariableName = "RTC.second";

        private const int FunctionBlockMask = 3;

        protected Architecture architecture;
        protected DeviceDescription _deviceDescription;

        private int nextInstanceId;

        protected readonly UniqueIdManager _managerVariableId;    

        /// <summary>
        /// Флаги выхода, используемые в правилах
        /// Размер массива соответствует количеству выходов
        /// </summary>
        protected bool[] isOutputUsed;

        /// <summary>
        /// Индекс первой входной переменной
        /// </summary>
        protected int firstIndexInput;

        /// <summary>
        /// Индекс первой выходной переменной
        /// </summary>
        protected int firstIndexOutput;        

        private long reservedFlash;

        protected FlashMemoryAddressManager _flashManager;

        protected Generator next;

        /// <summary>
        /// Генератор, которому принадлежит данный генератор
        /// </summary>
        private Generator _parentGenerator;
        
        /// <summary>
        /// Пользовательские программы
        /// </summary>
        protected readonly List<ProgramCode> _programs = new List<ProgramCode>();            

        /// <summary>
        /// Создаваемые экземпляры функциональных блоков 
        /// </summary>
        private readonly Dictionary<int, FunctionalBlockInstance> instances = new Dictionary<int, FunctionalBlockInstance>();

        /// <summary>
        /// Создаваемые переменные
        /// </summary>
        protected readonly Dictionary<int, BaseVariable> variables = new Dictionary<int, BaseVariable>();

        /// <summary>
        /// Распределители памяти
        /// </summary>
        private readonly Dictionary<StorageType, MemoryPool> memoryPools = new Dictionary<StorageType, MemoryPool>();

        protected internal InOutSourceVariables _ioVariables;

        /// <summary>
        /// Контрольная сумма ПО ПР
        /// </summary>
        protected internal uint? _prHandlerCrc;

        /// <summary>
        /// Using to determine allocation variable storage
        /// Использует для размещения переменной в памяти. (RAM - Retain, RAM, Flash)
        /// </summary>
        private readonly IDetermineStorageByReferences _determineVariableStorageByReference;  

        /// <summary>
        /// Создать главную программу
        /// </summary>
        public abstract ProgramCode CreateProgram();

        /// <summary>
        /// Создать переменную
        /// </summary>
        /// <param name="valueType">Тип переменной</param>
        /// <param name="preferStorageType">Предпочитаемая область памяти</param>
        /// <returns>Созданная переменная</returns>
        /// <remarks>
        /// Предпочитаемая область памяти указывает область памяти, в которой будет выделено место для переменной. С учетом размера переменной. Следует использовать только для локальных переменных, поскольку системные переменные (глобальные) уже привязаны к конкретному адресу в памяти.
        /// </remarks>
        public abstract BaseVariable CreateVariable(VariableType valueType, StorageType preferStorageType);

        /// <summary>
        /// Создать массив
        /// </summary>
        /// <param name="arrayType">Тип массива</param>
        /// <param name="preferStorageType">Предпочитаемая область памяти</param>
        public abstract DeviceArrayVariable CreateArrayVariable(ArrayType arrayType, StorageType preferStorageType);

        /// <summary>
        /// Создать сетевую переменную
        /// </summary>
        public abstract BaseVariable CreateNetworkVariable(VariableType valueType, StorageType preferStorageType, int offset);

        /// <summary>
        /// Получить список созданных программ 
        /// </summary>
        public abstract IEnumerable<ProgramCode> GetPrograms();

        /// <summary>
        /// Генерация памяти данных и кода программ
        /// </summary>
        /// <param name="memoryStream">Поток, в который выполняется запись памяти данных и кода программ</param>
        /// <param name="startingAddress">Начальный адрес для формирования</param>
        /// <param name="variableDescriptorPacker">Реализует упаковку адреса переменной в шину</param>
        /// <returns>Смещение для последующей памяти</returns>
        public abstract int Build(MemoryStream memoryStream, int startingAddress, IVariableAddressPacker variableDescriptorPacker);

        /// <summary>
        /// Создание упаковщика адреса переменной
        /// </summary>
        /// <returns></returns>
        protected abstract IVariableAddressPacker CreateVariableDescriptorPacker();

        /// <summary>
        /// Создание входных переменных по входным описаниям привязки
        /// </summary>
        protected internal abstract IEnumerable<BaseVariable> CreateVariablesByInputDescriptions();

        /// <summary>
        /// Создание выходных переменных по выходным описаниям привязки
        /// </summary>
        protected internal abstract IEnumerable<BaseVariable> CreateVariablesByOutputDescriptions();

        public event EventHandler VariablesAllocated;

        public event EventHandler ConstantAreaInitialized;

        public virtual uint PrHandlerCrc
        {
            get
            {
                if(!_prHandlerCrc.HasValue)
                {
                    throw new GeneratorException(Properties.Resources.ProgramCrcWasNotCalculated);
                }
                return _prHandlerCrc.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Родительский генератор
        /// </summary>
        public Generator Parent
        {
            get
            {
                return _parentGenerator;
            }
            set
            {
                // The parent can be set only once and never to null.
                if (_parentGenerator != null)
                {
                    throw new InvalidOperationException();
                }
                // value is checked for null before it is stored, so a null parent is never kept.
                _parentGenerator = value ?? throw new ArgumentNullException("value");
            }
        }

        /// <summary>
        /// Флаги использования выходов
        /// </summary>
        internal bool[] IsOutputUsed
        {
            get { return isOutputUsed; }
            set { isOutputUsed = value; }
        }

        public DeviceDescription DeviceDescription
        {
            get { return _deviceDescription; }
        }

        /// <summary>
        /// Количество байт, занимаемых типом инструкции
        /// </summary>
        internal int InstructionSize
        {
            get { return _deviceDescription.Architecture.InstructionSize; }
        }

        /// <summary>
        /// Количество использованных ФБ
        /// </summary>
        public virtual int UsedCountFB 
        {
            get 
            { 
                return nextInstanceId; 
            }
        }

        /// <summary>
        /// Занято стэка в словах (по основной программе)
        /// </summary>
        public int? UsedDepthStack 
        {
            get 
            {
                // A negative stack depth marks a dynamic stack, and then no fixed depth is
                // reported.
                if (IsDynamicStack == true)
                {
                    return null;
                }
                // The depth is taken from the first program, which is treated as the main one.
                // With no programs the value is undefined.
                if (_programs.Count == 0)
                {
                    throw new NotSupportedException();
                }
                return _programs[0].Stack.UsedDepthStack; 
            }
        }

        /// <summary>
        /// Количество использованных переменных
        /// </summary>
        public virtual int UsedCountVariable 
        {
            get { return _managerVariableId.CurrentId; }
        }

        /// <summary>
        /// Размер занятой программами памяти flash памяти
        /// </summary>
        public long ReservedFlash
        {
            get { return reservedFlash; }
        }

        /// <summary>
        /// Размер занятой программами памяти Retain
        /// </summary>
        public virtual int ReservedRetain
        {
            get 
            {
                MemoryPool pool;
                // A missing pool counts as zero here, unlike FreeRam and ReservedTemporary, which
                // throw when there is no Temporal pool.
                memoryPools.TryGetValue(StorageType.Retain, out pool);
                return (pool != null) ? pool.GetReservedSize() : 0; 
            }
        }

        /// <summary>
        /// Доступно оперативной памяти Ram для ФБ
        /// </summary>
        public virtual int FreeRam
        { 
            get 
            {
                return memoryPools[StorageType.Temporal].GetAvailableMemorySize(); 
            }
        }

        /// <summary>
        /// Размер занятой программами памяти оперативной памяти
        /// </summary>
        public int ReservedTemporary
        {
            get 
            {
                return memoryPools[StorageType.Temporal].GetReservedSize();
            }
        }

        /// <summary>
        /// Признак динамически расширяемого стэка
        /// </summary>
        public bool IsDynamicStack
        {
            get { return _deviceDescription.Architecture.StackDepth < 0; }
        }

        public int ReservedStackSize
        {
            get
            {
                if(_programs.Count > 0)
                {
                    return _programs[0].Stack.UsedRam;
                }
                return 0;
            }
        }

        public int ReservedSystemRetain
        {
            get 
            {
                MemoryPool pool; 
                if(!memoryPools.TryGetValue(StorageType.SystemRetain, out pool))
                {
                    return 0;
                }
                return pool.GetReservedSize();
            }
        }

        public int ReservedSystemRam
        {
            get 
            {
                MemoryPool pool;
                if(!memoryPools.TryGetValue(StorageType.SystemRam, out pool))
                {
                    return 0;
                }
                return pool.GetReservedSize();
            }
        }

        public int ReservedVisualizationRam
        {
            get 
            {
                MemoryPool pool;
                if(!memoryPools.TryGetValue(StorageType.VisualizationRam, out pool))
                {
                    return 0;
                }
                return pool.GetReservedSize();
            }
        }

        public int ReservedVisualizationRom
        {
            get 
            {
                MemoryPool pool;
                if(!memoryPools.TryGetValue(StorageType.VisualizationRom, out pool))
                {
                    return 0;
                }
                return pool.GetReservedSize();
            }
        }

        public int ReservedVisualizationResourcesRom
        {
            get 
            {
                MemoryPool pool;
                if(!memoryPools.TryGetValue(StorageType.VisualizationResourcesRom, out pool))
                {
                    return 0;
                }
                return pool.GetReservedSize();
            }
        }

        public Dictionary<int, FunctionalBlockInstance> Instances
        {
            get { return instances; }
        }

        protected Generator(DeviceDescription deviceDescription)
            : this(deviceDescription, new DetermineVariableStorageByReferences())
        {}

        /// <summary>
        /// Создание генератора
        /// </summary>
        /// <param name="deviceDescription">Архитектура РЭ</param>
        /// <param name="determineStorageByVariableReference">Определяет область памяти в которой разместить переменную</param>
        /// <exception cref="ArgumentNullException"></exception>
        protected Generator(DeviceDescription deviceDescription, IDetermineStorageByReferences determineStorageByVariableReference)
        {
            _deviceDescription = deviceDescription;
            architecture = deviceDescription.Architecture;
            _determineVariableStorageByReference = determineStorageByVariableReference ?? throw new ArgumentNullException("determineStorageByVariableReference");
            //Создание распределяемых областей памяти
            var factoryPools = new MemoryPoolFactory(architecture.Alignment);
            foreach (StorageDescription storage in architecture.StorageDescriptions)
            {
                memoryPools.Add(storage.StorageType, factoryPools.Create(storage));                
            }
        }

        protected Generator(BaseGeneratorParametersFactory parametersFactory, IDetermineStorageByReferences determineStorageByVariableReference)
            :this(parametersFactory.DeviceDescription, determineStorageByVariableReference)
        {
            _managerVariableId = new UniqueIdManager(architecture.MaxCountVariable);
            // Inputs and outputs draw their ids from the same manager as all other variables, so
            // ids across the generator stay unique.
            _ioVariables = parametersFactory.CreateIOVariablesSource(_managerVariableId) ?? throw new GeneratorException();
            // The flash cursor starts at the base address of the Constant area. A device without
            // that area cannot be built.
            var pool = architecture.StorageDescriptions.Find(item => item.StorageType == StorageType.Constant) ?? throw new GeneratorException();
            _flashManager = new FlashMemoryAddressManager(pool.Address);
        }

        /// <summary>
        /// Изменить битовую маску идентификатора экземпляра. Указывает, что это экземпляр ФБ
        /// </summary>
        /// <param name="instanceWithoutBits">Номер экземпляра без соответствующих битов</param>
        public int MarkInstanceIdToFunctionBlockAttribute(int instanceWithoutBits)
        {
            // Sets the top two bits of an instruction word to 11 (FunctionBlockMask is 3), marking
            // the value as an instance of a function block. For a 2-byte instruction the shift is
            // 2*8-2 = 14, so instance 5 becomes 5 | 0xC000 = 0xC005. The instance number must fit
            // below those two bits, or it will run into the marker.
            return instanceWithoutBits | (FunctionBlockMask << architecture.InstructionSize * 8 - 2);
        }

        public virtual int GetUsedRam()
        {
            var size = ReservedTemporary + ReservedStackSize;
            // The used RAM is rounded up to the alignment.
            return size + Bingo.GetPadding(size, architecture.Alignment);
        }

        /// <summary>
        /// Инициализация данных перед сбросом
        /// </summary>
        public virtual void Initialize()
        {
            {
                // Inputs are placed one after another from the start of the Input area, with no
                // alignment between them. Clock and radio variables are created between inputs and
                // outputs, so their ids fall between firstIndexInput and firstIndexOutput.
                var addressInput = memoryPools[StorageType.Input].StartingAddress;
                AllocateInputVariables((variable, pool) =>
                {
                    variable.Address = addressInput;
                    addressInput += Architecture.SizeOf(variable.Template.ValueType);
                });
            }
            AllocateClockStorage();
            AllocateLoraStorage();
            {
                var addressOutput = memoryPools[StorageType.Output].StartingAddress;
                var countOutputs = AllocateOutputVariables((variable, pool) =>
                {
                    variable.Address = addressOutput;
                    addressOutput += Architecture.SizeOf(variable.Template.ValueType);
                });
                // The flag array is sized to the number of outputs that were created. GetOutput
                // rejects numbers outside this range once it exists.
                isOutputUsed = new bool[countOutputs];
            }
        }

        /// <summary>
        /// Размещение входных переменных в памяти устройства
        /// </summary>
        /// <param name="allocateAddress">Делegate, задающий размещение переменной по адресу области памяти</param>
        protected internal virtual void AllocateInputVariables(Action<BaseVariable, MemoryPool> allocateAddress)
        {
            AllocateInputVariables(_ioVariables.CreateVariablesByInputDescriptions(), this, allocateAddress);
        }

        /// <summary>
        /// Размещение входных переменных в памяти устройства
        /// </summary>
        /// <param name="inputVariables">Коллекция входных переменных</param>
        /// <param name="generator">Генератор</param>
        /// <param name="allocateAddress">Делegate, задающий размещение переменной по адресу области памяти</param>
        protected internal static void AllocateInputVariables(IEnumerable<BaseVariable> inputVariables, Generator generator, Action<BaseVariable, MemoryPool> allocateAddress)
        {
            var pools = generator.memoryPools;
            // The current id is recorded before any input is created, which assumes the source
            // gives inputs consecutive ids from here. GetInput adds the input number to this base.
            generator.firstIndexInput = generator._managerVariableId.CurrentId;
            foreach (var variable in inputVariables)
            {
                var pool = pools[variable.Template.StorageType];
                pool.ReserveVariable(variable.Template);
                allocateAddress(variable, pool);
                generator.variables.Add(variable.Id, variable);
            }
        }

        /// <summary>
        /// Размещение выходных переменных в памяти устройства
        /// </summary>
        /// <param name="allocateAddress">Делegate, задающий размещение переменной по адресу области памяти</param>
        /// <returns>Количество выходов</returns>
        protected internal virtual int AllocateOutputVariables(Action<BaseVariable, MemoryPool> allocateAddress)
        {
            return AllocateOutputVariables(_ioVariables.CreateVariablesByOutputDescriptions(), this, allocateAddress);
        }

        /// <summary>
        /// Размещение выходных переменных в памяти устройства
        /// </summary>
        /// <param name="outputVariables">Коллекция выходных переменных</param>
        /// <param name="generator">Генератор</param>
        /// <param name="allocateAddress">Делegate, задающий размещение переменной по адресу области памяти</param>
        /// <returns>Количество выходов</returns>
        protected internal static int AllocateOutputVariables(IEnumerable<BaseVariable> outputVariables, Generator generator, Action<BaseVariable, MemoryPool> allocateAddress)
        {
            var pools = generator.memoryPools;
            // Same as for inputs: output n has the id firstIndexOutput + n.
            generator.firstIndexOutput = generator._managerVariableId.CurrentId;
            var countVariables = 0;
            foreach (var variable in outputVariables)
            {
                var pool = pools[variable.Template.StorageType];
                pool.ReserveVariable(variable.Template);
                allocateAddress(variable, pool);
                generator.variables.Add(variable.Id, variable);
                countVariables++;
            }
            return countVariables;
        }

        /// <summary>
        /// Размещение переменных области RTC для ПР оперативной памяти
        /// </summary>
        protected internal virtual void AllocateClockStorage()
        {
            MemoryPool memoryPool;
            if (!memoryPools.TryGetValue(StorageType.Clock, out memoryPool))
            {
                return;
            }
            foreach(var pair in CreateClockVariables())
            {
                var variable = pair.Key;
                memoryPool.ReserveVariable(variable.Template);
                variable.Address = memoryPool.StartingAddress + pair.Value;
                variables.Add(variable.Id, variable);
            }
        }

        protected internal IEnumerable<KeyValuePair<BaseVariable, int>> CreateClockVariables()
        {
            // The clock variables are packed from offset 0 as seven bytes: second, minute, hour,
            // day of week, day of month, month and year. The time_t value goes after them, past
            // padding to the alignment and past two more padded single bytes.
            var offset = 7 + Bingo.GetPadding(7, architecture.Alignment); //uint64 + dayOfWeek (bool + padding)
            offset += 1 + Bingo.GetPadding(offset, 1, architecture.Alignment); //second always 1 - so calculate padding for bool
            offset += 1 + Bingo.GetPadding(offset, 1, architecture.Alignment); //second
            // The last padding step aligns the cursor for a 32-sized value before the 64-bit time
            // value is placed. If these steps are reordered, the offset of the time value changes
            // and will no longer match the device layout.
            offset += Bingo.GetPadding(offset, 32, architecture.Alignment);//padding for year
            //time_t uint64 t
            yield return new KeyValuePair<BaseVariable, int>(
                new DeviceVariable(new VariableTemplate(VariableType.Long, StorageType.Clock, null), _managerVariableId.GetNextId()), 
                offset);
            //Second
            yield return new KeyValuePair<BaseVariable, int>(
                new DeviceVariable(new VariableTemplate(VariableType.Byte, StorageType.Clock, null) { Name = SecondVariableName }, _managerVariableId.GetNextId()), 
                0);
            //Minute
            yield return new KeyValuePair<BaseVariable, int>(
                new DeviceVariable(new VariableTemplate(VariableType.Byte, StorageType.Clock, null), _managerVariableId.GetNextId()), 
                1);
            //Hour
            yield return new KeyValuePair<BaseVariable, int>(
                new DeviceVariable(new VariableTemplate(VariableType.Byte, StorageType.Clock, null), _managerVariableId.GetNextId()), 
                2);
            //DayOfWeek Number
            yield return new KeyValuePair<BaseVariable, int>(
                new DeviceVariable(new VariableTemplate(VariableType.Byte, StorageType.Clock, null) { Name = DayVariableName }, _managerVariableId.GetNextId()), 
                3);
            //DayOfMonth
            yield return new KeyValuePair<BaseVariable, int>(
                new DeviceVariable(new VariableTemplate(VariableType.Byte, StorageType.Clock, null), _managerVariableId.GetNextId()), 
                4);
            //Month
            yield return new KeyValuePair<BaseVariable, int>(
                new DeviceVariable(new VariableTemplate(VariableType.Byte, StorageType.Clock, null), _managerVariableId.GetNextId()), 
                5);
            //Year
            yield return new KeyValuePair<BaseVariable, int>(
                new DeviceVariable(new VariableTemplate(VariableType.Byte, StorageType.Clock, null), _managerVariableId.GetNextId()), 
                6);
        }

        /// <summary>
        /// Размещение переменных области LoRa для ПР оперативной памяти
        /// </summary>
        /// <returns></returns>
        protected internal virtual void AllocateLoraStorage()
        {
            MemoryPool memoryPool;
            if (!memoryPools.TryGetValue(StorageType.Lora, out memoryPool))
            {
                return;
            }
            foreach (var pair in CreateLoraVariables())
            {
                var variable = pair.Key;
                memoryPool.ReserveVariable(variable.Template);
                variable.Address = memoryPool.StartingAddress + pair.Value;
                variables.Add(variable.Id, variable);
            }
        }

        protected internal IEnumerable<KeyValuePair<BaseVariable, int>> CreateLoraVariables()
        {
            //LineConnectedLed
            yield return new KeyValuePair<BaseVariable, int>(
                    new DeviceVariable(new VariableTemplate(VariableType.Byte, StorageType.Lora, null), _managerVariableId.GetNextId()),
                    0);
            //LineLinkLed
            yield return new KeyValuePair<BaseVariable, int>(
                    new DeviceVariable(new VariableTemplate(VariableType.Byte, StorageType.Lora, null), _managerVariableId.GetNextId()),
                    1);
            //LineCondition
            yield return new KeyValuePair<BaseVariable, int>(
                    new DeviceVariable(new VariableTemplate(VariableType.Byte, StorageType.Lora, null), _managerVariableId.GetNextId()),
                    2);
            //CommutaitionMode
            yield return new KeyValuePair<BaseVariable, int>(
                    new DeviceVariable(new VariableTemplate(VariableType.Byte, StorageType.Lora, null), _managerVariableId.GetNextId()),
                    3);

        }

        /// <summary>
        /// Создать экземпляр функционального блока
        /// </summary>
        internal FunctionalBlockInstance CreateInstance(FB id) => CreateBlockInstance(id);

        internal FunctionalBlockInstance CreateBlockInstance(FB id)
        {
            var template = FunctionalBlocks.GetBlock(id);
            // Only blocks that need per-instance memory get an instance. Other blocks are encoded
            // directly by Create.
            if (!template.RequiresInstance)
            {
                throw new GeneratorException(Properties.Resources.InstanceNotRequired);
            }
            return CreateInstance(template);
        }

        /// <summary>
        /// Создание экземпляра ФБ
        /// </summary>
        /// <param name="template">Шаблон функционального блока</param>
        /// <returns></returns>
        public FunctionalBlockInstance CreateInstance(FunctionalBlockTemplate template)
        {
            // Memory is reserved before an id is taken. If the pools run out, no instance id is
            // used up.
            ReserveVariablesInMemoryPools(template.GetVariables());
            FunctionalBlockInstance inst = new FunctionalBlockInstance(template, IncrementInstanceId(), architecture);
            instances.Add(inst.InstanceId, inst);
            return inst;
        }

        public void AddFunctionBlockInstance(FunctionalBlockInstance instance)
        {
            if(instances.ContainsKey(instance.InstanceId))
            {
                throw new InvalidOperationException(string.Format(Properties.Resources.FbInstanceIdAlreadyExists, instance.InstanceId));
            }
            // The overflow check is made before the instance is stored, so an instance number
            // outside 0..MaxCountFB-1 is rejected without being registered.
            if(instance.InstanceWithoutBits >= architecture.MaxCountFB)
            {
                throw new GeneratorException(Properties.Resources.OverflowOfFbInstance);
            }
            ReserveVariablesInMemoryPools(instance.GetVariables().Select(item => item.Template));
            instances.Add(instance.InstanceId, instance);
            // Moves the instance counter past the id that was added. A later CreateInstance
            // therefore continues after it. An instance added with a lower number leaves the
            // counter where it is.
            nextInstanceId = Math.Max(nextInstanceId, instance.InstanceWithoutBits + 1);
        }

        /// <summary>
        /// Создать функциональный блок
        /// </summary>
        /// <param name="id">Идентификатор функционального блока</param>
        /// <returns>Атрибут ФБ</returns>
        internal int Create(FB id)
        {
            FunctionalBlockTemplate template = FunctionalBlocks.GetBlock(id);
            if (template == null)
            {
                throw new GeneratorException(string.Format(Properties.Resources.FbNotSupported, id));
            }
            if (template.RequiresInstance)
            {
                return CreateInstance(template).InstanceId;
            }
            // A block that needs no instance is encoded as its family number with the top two bits
            // set to 10 (2 << 14 for a 2-byte instruction). This keeps it apart from instance ids,
            // which carry 11.
            return _deviceDescription.DeviceFamily.GetNumber(id) | (2 << (architecture.InstructionSize * 8 - 2));
        }

        internal virtual int GetOutput(int outputNo)
        {
            // Before Initialize the flag array is null, so only negative numbers are rejected and
            // no use is recorded.
            if (outputNo < 0 || (isOutputUsed != null && isOutputUsed.Length <= outputNo))
            {
                throw new GeneratorException(Properties.Resources.OutputNumberIsWrong);
            }
            if (isOutputUsed != null)
            {
                isOutputUsed[outputNo] = true;
            }
            return firstIndexOutput + outputNo;
        }

        internal int GetInput(int inputNo)
        {
            // There is no upper bound here, so an input number past the last input gives the id of
            // a later variable.
            if (inputNo < 0)
            {
                throw new GeneratorException(Properties.Resources.WrongInputNumber);
            }
            return firstIndexInput + inputNo;
        }

        /// <summary>
        /// Выполнить генерацию памяти данных и кода программ
        /// </summary>
        public void BuildAll(Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                // A device without a Constant area cannot hold programs, so generation stops here.
                if (!memoryPools.TryGetValue(StorageType.Constant, out MemoryPool pool))
                {
                    throw new GeneratorException(Properties.Resources.String26);
                }
                // Build starts at the current flash address and returns the next free address. The
                // difference is compared with the Constant pool size, and an overflow is reported
                // as an event rather than thrown.
                int adressOffset = _flashManager.Address;
                var descriptorAddressPacker = CreateVariableDescriptorPacker();
                adressOffset = Build(memoryStream, adressOffset, descriptorAddressPacker);
                _flashManager.Address = adressOffset;
                memoryStream.WriteTo(stream);
                if (_flashManager.Size > pool.Size)
                {
                    General.DomainEvents.RaiseWithDeferredCreation(() => new OutOfMemoryEvent(Properties.Resources.String25));
                }
                reservedFlash = memoryStream.Length;
            }
        }

        internal ProgramLines BuildProgramLines(int cursor, IVariableAddressPacker descriptorAddressPacker)
        {
            //Создание программных блоков
            var programLines = new ProgramLines(_programs.Count);
            // The cursor moves past the header and then past the address table. Each is padded to
            // the alignment, so program i is placed at an aligned address recorded in
            // addresses[i].
            int size = Bingo.SizeOf(programLines.header, architecture);
            cursor += Bingo.GetPadding(cursor, size, architecture.Alignment) + size;
            programLines.header.programLines = descriptorAddressPacker.PackAddress(cursor, StorageType.Constant);
            size = Bingo.SizeOf(programLines.addresses, architecture);
            cursor += Bingo.GetPadding(cursor, size, architecture.Alignment) + size;
            for (int i = 0; i < _programs.Count; i++)
            {
                ProgramLine programLine = new ProgramLine(_programs[i].GetCode());
                programLines.lines[i] = programLine;
                size = Bingo.SizeOf(programLine, architecture, out int valueSize);
                // Padding is computed from the size of an element value, not the full line size,
                // so each program's code starts on its own element alignment.
                cursor += Bingo.GetPadding(cursor, valueSize, architecture.Alignment);
                programLines.addresses.addresses[i] = descriptorAddressPacker.PackAddress(cursor, StorageType.Constant);
                cursor += size;
            }
            return programLines;
        }

        private void AllocateVariable(BaseVariable variable)
        {
            void StoreInitialValue(int address, object value, VariableType variableType, MemoryPool pool)
            {
                switch (variableType)
                {
                    case VariableType.Boolean:
                    case VariableType.Byte:
                        pool.Store(address, Convert.ToByte(value));
                        break;
                    case VariableType.Boolean32:
                        pool.Store(address, Convert.ToInt32(value));
                        break;
                    case VariableType.UInt:
                        pool.Store(address, Convert.ToUInt16(value));
                        break;
                    case VariableType.Long:
                        var valueType = value.GetType();
                        // Boxed uint values above int.MaxValue would overflow in Convert.ToInt32.
                        // A bit cast keeps the same 32 bits instead.
                        pool.Store(address, valueType == typeof(uint) ? (int)(uint)value : Convert.ToInt32(value));
                        break;
                    case VariableType.Float:
                        pool.Store(address, Convert.ToSingle(value));
                        break;
                    default:
                        throw new GeneratorException(string.Format(Properties.Resources.TypeNotDefined, variableType));
                }
            }
            // A variable that already has an address, such as an input, output, clock or radio
            // variable placed during Initialize, keeps that address. Only variables still at -1
            // are given space from the pool.
            if (variable.Address != -1)
            {
                return;
            }
            var pool = GetMemoryPool(variable.Template.StorageType);
            pool.Allocate(variable);
            var arrayVariable = variable as DeviceArrayVariable;
            void InitializeArrayElementAddress() 
            {
                var size = Architecture.SizeOf(variable.Template.ValueType);
                for (int i = 0; i < arrayVariable.Elements.Count; i++)
                {
                    arrayVariable.Elements[i].Address = arrayVariable.Address + i * size;
                }
            }
            if (arrayVariable != null) 
            { 
                InitializeArrayElementAddress(); 
            }
            if (variable.Value == null)
            {
                return;
            }
            if (variable.Template is VariableArrayTemplate arrayTemplate)
            {
                int elementAddress = variable.Address;
                for (int i = 0; i < arrayTemplate.Elements.Count; i++)
                {
                    var elementTemplate = arrayTemplate.Elements[i];
                    StoreInitialValue(elementAddress, elementTemplate.DefaultValue ?? 0, elementTemplate.ValueType, pool);
                    // The step uses the size of the array's value type, not the size of each
                    // element's type. Elements are assumed to be uniform, as they are in the
                    // address loop above.
                    elementAddress += Architecture.SizeOf(variable.Template.ValueType);
                }
            }
            else
            {
                // Это однократные переменные
                StoreInitialValue(variable.Address, variable.Value, variable.Template.ValueType, pool);
            }
        }

        /// <summary>
        /// Резервирует память в указанной области для последующей инициализации
        /// </summary>
        /// <remarks>
        /// Память в области StorageType.Constant выделяется под глобальные переменные. 
        /// В конце области памяти резервируется блок в размере количества байт, необходимых для переменн параметров ФБ. В начале области резервируется блок для хранения таблицы адресов программ ПР. Резервирование памяти требуется для того, чтобы последующие выделения памяти для переменных не затирали необходимые блоки памяти. Например, в области памяти размещены только входы, выходы, глобальные переменные, заданные пользователем в проекте ПАР, и требуется разместить таблицу адресов программ ПР, которая инициализается после программ ПР. В этом случае конечный адрес для выделения памяти по умолчанию это начало выхода, что приводит к порче соответствующих данных. Для корректного выделения памяти и последующей инициализации области StorageType.Constant необходимо зарезервировать память для 1-го набора переменных параметров ФБ и памяти для адресов ПР
        /// </remarks>
        public MemoryBlock AllocateMemoryBlock(int blockSize, StorageType storageType)
        {
            // A missing pool and a failed block are both reported the same way, with
            // InvalidOperationException.
            var block = GetMemoryPool(storageType)?.AllocateMemoryBlock(blockSize);
            if (block == null)
            {
                throw new InvalidOperationException();
            }
            return block;
        }

        internal byte[] BuildMemory(int offsetConstantMemory)
        {
            // Память констант выполняется отдельно для резервирования места под адреса ПР
            memoryPools[StorageType.Constant].AddToStartAddressOffset(offsetConstantMemory);

            // Pools must be reset before any allocation. ConstantAreaInitialized is raised after
            // that but before the variables are placed, so handlers can reserve constant blocks
            // first.
            foreach (var pool in memoryPools.Values)
            {
                pool.InitializeAlloc();
            }

            ConstantAreaInitialized?.Invoke(this, EventArgs.Empty);

            // Основные переменные
            foreach (var variable in variables.Values)
            {
                AllocateVariable(variable);
            }

            // Переменные ФБ
            foreach (var clientInstance in instances)
            {
                foreach (var variable in clientInstance.Value.GetVariables())
                {
                    AllocateVariable(variable);
                }
            }

            // Raised only after both the global variables and all function block variables have
            // addresses.
            FireVariablesAllocated();

            return memoryPools[StorageType.Constant].GetBytes();
        }

        internal VariablesMap BuildVariablesMap(IVariableAddressPacker variableDescriptorPacker)
        {
            var variableDescriptors = new VariableDescriptor[variables.Count];
            var variablesMap = new VariablesMap() { variables = variableDescriptors };
            // Переменные REF для ФБ не сохраняем
            var index = 0;
            // This loop reads variables[index] with index starting at 0, so it assumes the
            // dictionary keys are exactly 0..Count-1. Any gap in the ids throws
            // KeyNotFoundException here.
            for (int i = 0; i < variables.Count; i++)
            {
                var variable = variables[index];
                variableDescriptors[i] = new VariableDescriptor()
                {
                    variableAddress = variableDescriptorPacker.PackAddress(variable.Address, variable.Template.StorageType),
                    variableAttributes = variable.Template is VariableArrayTemplate arrayTemplate
                        ? LowLevelStructures.VariableAttribute.AsArray(arrayTemplate.Elements.Count, Architecture.SizeOf(arrayTemplate.Elements[0].ValueType), LowLevelStructures.VariableParameterTypes.Untyped).Value
                        : new LowLevelStructures.VariableAttribute(variable.GetSize(), LowLevelStructures.VariableParameterTypes.Untyped).Value
                };
                ++index;
            }
            return variablesMap;
        }

        internal OutputsUsageMap BuildOutputUsageMap()
        {
            var areas = new List<OutputsUsedArea>();
            var sizeOutput = Architecture.SizeOf(VariableType.Boolean);
            // isOutputUsed is set only by Initialize, so this method throws NullReferenceException
            // if Initialize has not run first.
            var countOutputs = isOutputUsed.Length;
            for (int i = 0; i < countOutputs; i++)
            {
                if (!isOutputUsed[i])
                {
                    continue;
                }
                var offsetStart = i;
                // skip to first false value
                int valueIndex;
                // Moves i forward to the first unused output, or to the end of the array. Each run
                // of used outputs becomes one area. The outer i++ then skips that unused entry,
                // which is fine because it is false anyway.
                do
                {
                    ++i;
                    valueIndex = i;
                } while (valueIndex < countOutputs && isOutputUsed[valueIndex] == true);
                // Offset and length are counted in output slots times the size of a Boolean. For
                // example, if outputs 2, 3 and 4 are used and a Boolean is 1 byte, this gives the
                // area (2, 3).
                areas.Add(new OutputsUsedArea(offsetStart * sizeOutput, (i - offsetStart) * sizeOutput));
            }
            return new OutputsUsageMap(areas);
        }

        protected internal virtual MemoryPool GetMemoryPool(StorageType storageType)
        {
            MemoryPool pool;
            if(!memoryPools.TryGetValue(storageType, out pool))
            {
                return null;
            }
            return pool;
        }

        /// <summary>
        /// Увеличить занятое количество и получить индекс функционального блока
        /// </summary>
        /// <returns></returns>
        private int IncrementInstanceId()
        {
            // nextInstanceId is tested before it is incremented, so ids run from 0 to
            // MaxCountFB-1.
            if (nextInstanceId == architecture.MaxCountFB)
            {
                throw new GeneratorException(Properties.Resources.OverflowOfFbInstance);
            }
            // бит 2 этой инструкции = 0 - клиентский ФБ
            return MarkInstanceIdToFunctionBlockAttribute(nextInstanceId++);
        }

        /// <summary>
        /// Подсчет контрольной суммы
        /// </summary>
        protected static ushort Checksum(byte[] data, int offset, int count)
        {
            byte sum1 = 0;
            byte sum2 = 0;
            // The loop runs while i < count, not i < offset + count, so count is treated as the
            // end index. This is a Fletcher-16 style sum: sum1 builds up the bytes and sum2 builds
            // up sum1, both modulo 256. For the bytes 1 and 2, sum1 = 3 and sum2 = 4, so the
            // result is 0x0403.
            for (int i = offset; i < count; i++)
            {
                sum1 = (byte)((sum1 + data[i]) & 0xFF);
                sum2 = (byte)((sum2 + sum1) & 0xFF);
            }
            return (ushort)(sum1 | (sum2 << 8));
        }

        /// <summary>
        /// Событие аллоцирование всех переменных в соответствующих областях памяти
        /// </summary>
        protected void FireVariablesAllocated()
        {
            var handler = VariablesAllocated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        internal void AddVariable(BaseVariable variable)
        {
            variables.Add(variable.Id, variable);
        }

        public virtual IEnumerable<BaseVariable> GetVariables()
        {
            return variables.Values;
        }

        public virtual BaseVariable GetVariable(int id)
        {
            BaseVariable variable;
            if (!variables.TryGetValue(id, out variable))
            {
                return null;
            }
            return variable;
        }

        /// <summary>
        /// Возвращает самый верхний родительский генератор
        /// </summary>
        /// <returns></returns>
        public Generator GetRootGenerator()
        {
            // Throws for a generator with no parent. Otherwise it follows parent links up to the
            // top.
            if(_parentGenerator == null)
            {
                throw new InvalidOperationException();
            }
            Generator current = _parentGenerator;
            Generator previous;
            do
            {
                previous = current;
                current = current._parentGenerator;
            } while (current != null);
            return previous;
        }

        public virtual void ReserveMemoryBlock(StorageType storageType, int size)
        {
            (GetMemoryPool(storageType) ?? throw new NotSupportedException())
                .ReserveBlock(size);
        }

        public virtual void ReserveMemoryBlockWithAlignment(StorageType storageType, int size)
        {
            (GetMemoryPool(storageType) ?? throw new NotSupportedException())
                .ReserveBlockWithAlignment(size);
        }

        /// <summary>
        /// Сравнивает переданное значение хохсумы crc32 через аргумент hash с прочитанным из ПР по версии ПО ПР из проекта ПР
        /// </summary>
        /// <param name="hash">Значение из версии ПО ПР в проекте ПР</param>
        /// <returns>Одинаковы - <code>true</code>, иначе <code>false</code></returns>
        public virtual bool EqualsProjectHash(uint hash)
        {
            if(!_prHandlerCrc.HasValue)
            {
                throw new GeneratorException(Properties.Resources.ProgramCrcWasNotCalculated);
            }
            // A missing CRC throws rather than comparing as unequal.
            return _prHandlerCrc == hash;
        }

        /// <summary>
        /// Вычисление контрольной суммы 
        /// </summary>
        /// <param name="data"></param>
        /// <param name="initValue"></param>
        public virtual void CalculatePrHandlerCrc(IList<byte> data, uint initValue)
        {
            // The CRC covers the bytes from the version offset to the end of the data.
            _prHandlerCrc = CheckSumCrc32.CheckSumStm32(data, PrHandler.GetOffsetToVersion(architecture), data.Count, initValue);
        }

        /// <summary>
        /// Определить область памяти для размещения переменной, по ссылкам на неё
        /// </summary>
        /// <param name="references"></param>
        /// <returns></returns>
        public StorageType DetermineVariableStorage(IEnumerable<BaseReferenceToVariableDescriptor> references)
        {
            return _determineVariableStorageByReference.DetermineByVariableReferences(references);
        }

        /// <summary>
        /// Determines variable storage by retain variable references
        /// </summary>
        /// <param name="references">References to variable</param>
        /// <returns>Storage for initializing variable instance</returns>
        public StorageType DetermineRetainVariableStorage(IEnumerable<BaseReferenceToVariableDescriptor> references)
        {
            return _determineVariableStorageByReference.DetermineByRetainVariableReferences(references);
        }

        /// <summary>
        /// Determines array storage by it's retain references
        /// </summary>
        /// <param name="arrayReferencesData">Array variable references</param>
        /// <returns>Storage for initializing array instance</returns>
        public StorageType DetermineRetainArrayVariableStorage(ArrayVariableReferencesData arrayReferencesData)
        {
            return _determineVariableStorageByReference.DetermineByRetainArrayVariable(arrayReferencesData);
        }

        /// <summary>
        /// Определить область памяти для сетевой входной переменной
        /// </summary>
        public StorageType DetermineInputNetworkVariableStorage()
        {
            return _determineVariableStorageByReference.DetermineForInputNetworkVariable();
        }

        /// <summary>
        /// Определить область памяти для сетевой выходной переменной
        /// </summary>
        public StorageType DetermineOutputNetworkVariableStorage()
        {
            return _determineVariableStorageByReference.DetermineForOutputNetworkVariable();
        }

        /// <summary>
        /// Определить область памяти для удалённой входной переменной
        /// </summary>
        public StorageType DetermineInputRemoteVariableStorage()
        {
            return _determineVariableStorageByReference.DetermineForRemoteNetworkVariable();
        }

        /// <summary>
        /// Резервирует память во всех областях выделению память под коллекцию переменных
        /// </summary>
        /// <param name="variableTemplates"></param>
        private void ReserveVariablesInMemoryPools(IEnumerable<VariableTemplate> variableTemplates)
        {
            // While this scope is active, out-of-memory events raised during reservation are
            // replaced with an instance-specific message. The replacement ends when the scope is
            // disposed.
            using(General.DomainEvents.ReplaceEvent<OutOfMemoryEvent>(_ => new OutOfMemoryEvent(Properties.Resources.InstanceOutOfMemory)))
            {
                foreach (var variable in variableTemplates
                .SelectMany(item => item is VariableArrayTemplate arrayItem ? arrayItem.Elements : Enumerable.Repeat<VariableTemplate>(item, 1)))
                {
                    memoryPools[variable.StorageType].ReserveVariable(variable);
                }
            }
        }
    }
}
