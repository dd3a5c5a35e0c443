using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay.BoundaryObjects;
using Jalmenex.ProgrammableRelay.LowLevelStructures;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Прграмма из элементов
    /// </summary>
    public class ProgramCode : IProgram
    {
        internal Dictionary<VariableOffsetWithinGroup, BaseVariable> InputNetworks => _inputNetworks;


        private readonly Generator _generator;

        /// <summary>
        /// Элементы программы
        /// </summary>
        private readonly List<int> _codeLine = new List<int>();

        /// <summary>
        /// Лениво добавляемые инструкции в целевой код
        /// </summary>
        private readonly List<(int position, Func<IEnumerable<int>> getCodeLines)> _lazyCodeLines;

        /// <summary>
        /// Общее множество переменных программы
        /// </summary>
        private readonly Dictionary<int, BaseVariable> _variables = new Dictionary<int, BaseVariable>();

        /// <summary>
        /// Множество уже использованных блоков программы (DiskWriteIdBlock -> FunctionalBlockInstance)
        /// </summary>
        private readonly Dictionary<object, FunctionalBlockInstance> _listBlockInstance =
            new Dictionary<object, FunctionalBlockInstance>();

        /// <summary>
        /// Переменные, которые описаны входными цепями программы
        /// </summary>
        private readonly Dictionary<VariableOffsetWithinGroup, BaseVariable> _inputNetworks =
            new Dictionary<VariableOffsetWithinGroup, BaseVariable>();

        /// <summary>
        /// Выходные сигналы
        /// </summary>
        private readonly Dictionary<VariableOffsetWithinGroup, BaseVariable> _outputNetworks =
            new Dictionary<VariableOffsetWithinGroup, BaseVariable>();

        /// <summary>
        /// Список уже использованных блоков программы. <see cref="FunctionalBlockInstance"/>
        /// </summary>
        public Dictionary<object, FunctionalBlockInstance> ListBlockInstance => _listBlockInstance;

        /// <summary>
        /// Стек программы
        /// </summary>
        private readonly StackBuild _stack;

        /// <summary>
        /// Создать экземпляр
        /// </summary>
        /// <param name="generator">Настройки генератора</param>
        /// <param name="cellSize">Размер ячейки в байтах</param>
        public ProgramCode(Generator generator, int cellSize=4)
        {
            _generator = generator;
            _stack = new StackBuild(cellSize);
            _lazyCodeLines = new List<(int position, Func<IEnumerable<int>> getCodeLines)>();
        }

        /// <summary>
        /// Счётчик для переменных
        /// </summary>
        private int _indexVariableCounter;

        private int _beginIndexVariable;

        public StackBuild Stack => _stack;

        public Generator Generator => _generator;

        /// <summary>
        /// Текущее количество добавленных инструкций
        /// </summary>
        public long CurrentInstructionCount => _instructionCount;

        /// <summary>
        /// Сбросить счётчик для переменных в 0
        /// </summary>
        public void ResetVariableIndexCounter()
        {
            _indexVariableCounter = 0;
        }

        /// <summary>
        /// Добавить признак конца программы
        /// </summary>
        public void AddEndOfProgram()
        {
            _codeLine.Add(Constants.EndOfProgram);
        }

        /// <summary>
        /// The older program API that 021's compiler drives: a variable, then LOAD or STORE; a block;
        /// an instance; the end of the program.
        /// </summary>
        public void Load(int index) => AddVariableBlockToCode(index, FB.LOAD);

        public void Store(int index) => AddVariableBlockToCode(index, FB.STORE);

        public void Cmd(FB id) => AddFunctionalBlockToCode(id);

        public void Cmd(int instance) => AddFunctionalBlockToCode(_generator.Instances[instance]);

        public void Halt() => AddEndOfProgram();

        /// <summary>
        /// Добавить строку в код как есть
        /// </summary>
        public void AddCodeLine(int line) => _codeLine.Add(line);

        /// <summary>
        /// Добавить футкциональный блок (ФБ) в код
        /// </summary>
        /// <param name="fb">Функциональный блок</param>
        /// <returns>Блок инструкции</returns>
        public int AddFunctionalBlockToCode(FB fb)
        {
            var fbNumber = _generator.Create(fb);
            _codeLine.Add(fbNumber);
            Interlocked.Increment(ref _instructionCount);
            return fbNumber;
        }

        /// <summary>
        /// Добавить ФБ <see cref="FunctionalBlockInstance"/> в код
        /// </summary>
        /// <param name="functionalBlock">Функциональный блок</param>
        public void AddFunctionalBlockToCode(FunctionalBlockInstance functionalBlock)
        {
            _codeLine.Add(functionalBlock.InstanceId);
            Interlocked.Increment(ref _instructionCount);
        }

        /// <summary>
        /// Добавить в код блока для работы с переменными
        /// </summary>
        /// <param name="variableId">variableID</param>
        /// <param name="fb">Одна из FB: <see cref="FB.LOAD"/>, <see cref="FB.STORE"/>, <see cref="FB.LOAD_FB"/>, <see cref="FB.STORE_FB"/>, <see cref="FB.RSAVE"/>, <see cref="FB.RLOAD"/></param>
        public void AddVariableBlockToCode(int variableId, FB fb)
        {
            // Only these six variable blocks take a preceding variable id; any other block would
            // leave a stray operand in the code, so it is rejected.
            if (fb != FB.LOAD
                && fb != FB.STORE
                && fb != FB.LOAD_FB
                && fb != FB.STORE_FB
                && fb != FB.RSAVE
                && fb != FB.RLOAD)
            {
                throw new ProgrammableRelayException();
            }

            // The variable id is emitted before the block number, so the operand precedes the
            // instruction that consumes it.
            _codeLine.Add(variableId);
            AddFunctionalBlockToCode(fb);
        }

        /// <summary>
        /// Добавить in код работы с переменными доступа
        /// </summary>
        /// <param name="attribute">Атрибут доступа</param>
        /// <param name="variableId">Идентификатор переменной доступа</param>
        /// <param name="fb">Или <see cref="FB.LOAD_I_EX"/>, Или <see cref="FB.SAVE_I_EX"/></param>
        public void AddFunctionBlockVariableToCode(VariableAttribute attribute, int variableId, FB fb)
        {
            if (fb != FB.LOAD_I_EX
                && fb != FB.SAVE_I_EX)
            {
                throw new ProgrammableRelayException();
            }

            // The attribute value is split into instruction-sized words; with InstructionSize 4 an
            // int attribute gives one word, with size 2 it gives two.
            AddDataToCode(BitConverter.GetBytes(attribute.Value));
            _codeLine.Add(variableId);
            AddFunctionalBlockToCode(fb);
        }

        /// <summary>
        /// Добавить в код константу
        /// </summary>
        /// <param name="value">Значение</param>
        public void AddConstantBlockToCode(byte[] value)
        {
            // The block number comes first and the raw constant words follow it, the reverse of
            // the order used for variable blocks.
            AddFunctionalBlockToCode(FB.STACK_LOAD);
            AddDataToCode(value);
        }

        /// <summary>
        /// Добавление инструкции для работы с внутренней переменной функционального блока
        /// </summary>
        /// <param name="variableIndex">Индекс переменной</param>
        /// <param name="functionalBlock">Экземпляр функционального блока</param>
        /// <param name="interceptorFb">Перехватчик</param>
        public void AddInterceptorBlockToCode(int variableIndex, FunctionalBlockInstance functionalBlock, FB interceptorFb)
        {
            if (interceptorFb != FB.STORE_FB
                && interceptorFb != FB.LOAD_FB)
            {
                throw new ProgrammableRelayException();
            }

            // The instance word comes first, then the variable index and the interceptor block,
            // giving three code entries in total.
            _codeLine.Add(functionalBlock.InstanceWithoutBits);
            AddVariableBlockToCode(variableIndex, interceptorFb);
        }

        /// <summary>
        /// Position is an index into the code as it stands now; the insert is applied only when
        /// GetCode is called.
        /// </summary>
        public void AddLazyCode(int position, Func<IEnumerable<int>> getCodeLines)
        {
            _lazyCodeLines.Add((position, getCodeLines));
        }

        /// <summary>
        /// Сброс кода программы <see cref="ProgramCode"/> и возможных ленивых вставок <see cref="_lazyCodeLines"/>
        /// </summary>
        public void ResetCodeLine()
        {
            // Lazy inserts hold positions into the current code, so they are cleared together with
            // it to keep the positions valid.
            _lazyCodeLines.Clear();
            _codeLine.Clear();
        }

        /// <summary>
        /// Сбросить счётчик выполненных инструкций кода
        /// </summary>
        public void ResetInstructionCounter()
        {
            // Interlocked keeps the reset atomic with the Interlocked increments made when blocks
            // are added.
            Interlocked.Exchange(ref _instructionCount, 0);
        }

        /// <summary>
        /// Добавить произвольные данные в код
        /// </summary>
        /// <param name="value">Данные</param>
        public void AddDataToCode(byte[] value)
        {
            // Data must fill whole instructions; with InstructionSize 4, a 6-byte array is
            // rejected.
            if(value.Length % _generator.InstructionSize!=0)
                throw new InvalidOperationException();

            var i = 0;

            while (i < value.Length)
            {
                int instruction;

                switch (_generator.InstructionSize)
                {
                    case 1:
                        instruction = value[i];
                        break;

                    case 2:
                        // Two-byte words are read unsigned, so 0xFFFF becomes 65535 rather than
                        // -1.
                        instruction = BitConverter.ToUInt16(value, i);
                        break;

                    case 4:
                        // Four-byte words are read signed, so they fill the int code entry
                        // exactly.
                        instruction = BitConverter.ToInt32(value, i);
                        break;

                    default:
                        throw new InvalidOperationException(Resources.InstructionSizeNotSupported);
                }

                _codeLine.Add(instruction);
                i += _generator.InstructionSize;
            }
        }

        /// <summary>
        /// Получить кол-во уже выполненных инструкций (задействует <see cref="_generator"/>)
        /// </summary>
        private long _instructionCount;


        /// <summary>
        /// Получить переменную по ID
        /// </summary>
        /// <param name="index">Индификатор переменной</param>
        /// <returns>Экземпляр переменной или null, если её нет в таблице переменных этой программы</returns>
        public BaseVariable GetVariable(int index)
        {
            BaseVariable result;
            return _variables.TryGetValue(index, out result) ? result : null;
        }

        /// <summary>
        /// Получить переменную по ID, создав её при первом обращении
        /// </summary>
        public BaseVariable GetVariable(int index, VariableType type) => GetVariable(index) ?? CreateVariable(index, type);

        /// <summary>
        /// Получить сохраняемую переменную по ID, создав её при первом обращении со значением по умолчанию
        /// </summary>
        public BaseVariable GetRetainVariable(int index, VariableType type, object defaultValue, StorageType storage)
        {
            var variable = GetVariable(index);
            if (variable == null)
            {
                variable = CreateVariable(index, type, storage);
                variable.Value = defaultValue;
            }
            return variable;
        }

        /// <summary>
        /// Создать новую переменную
        /// </summary>
        /// <param name="index">Индекс переменной</param>
        /// <param name="type">Тип переменной</param>
        /// <param name="storage">Тип хранения переменной</param>
        /// <returns>Созданная переменная</returns>
        public BaseVariable CreateVariable(int index, VariableType type, StorageType storage = StorageType.Temporal)
        {
            // Indexes are unique per program; a duplicate is rejected before the generator creates
            // anything.
            if (_variables.ContainsKey(index))
                throw new ProgrammableRelayException(Resources.VariableIdAlreadyExists);

            var variable = _generator.CreateVariable(type, storage);

            _variables.Add(index, variable);

            return variable;
        }

        /// <summary>
        /// Создать удалённую переменную
        /// </summary>
        /// <param name="index">Индекс переменной</param>
        /// <param name="type">Тип переменной</param>
        /// <param name="references">Набор удалённых ссылок</param>
        /// <returns>Созданная переменная</returns>
        public BaseVariable CreateVariableByReferences(int index, VariableType type, IEnumerable<BaseReferenceToVariableDescriptor> references)
        {
            return CreateVariable(index, type, _generator.DetermineVariableStorage(references));
        }

        /// <summary>
        /// Создать удалённую переменную сохраняющую значение при перезапуске программы
        /// </summary>
        /// <param name="index">Индекс переменной</param>
        /// <param name="type">Тип переменной</param>
        /// <param name="defaultValue">Значение по умолчанию</param>
        /// <param name="references">Набор удалённых ссылок</param>
        /// <returns>Созданная переменная</returns>
        public BaseVariable CreateRetainVariable(int index, VariableType type, object defaultValue,
            IEnumerable<BaseReferenceToVariableDescriptor> references)
        {
            // Retain is used only if the device describes Retain storage; otherwise the value is
            // kept in Flash.
            var variable = CreateVariable(index, type,
                // Если есть Retain - назначаем Retain для переменной
                // Если нет                - Flash
                DeviceDescription.ExistTypeStorage(Generator.DeviceDescription, StorageType.Retain)
                    ? _generator.DetermineRetainVariableStorage(references)
                    : StorageType.Constant);

            variable.Value = defaultValue;

            return variable;
        }

        /// <summary>
        /// Создать массив простых переменных
        /// </summary>
        /// <param name="index">Индекс переменной</param>
        /// <param name="type">Тип массива</param>
        /// <param name="storage">Тип памяти переменной</param>
        /// <returns>Созданная переменная</returns>
        public BaseVariable CreateArrayVariable(int index, ArrayType type, StorageType storage = StorageType.Temporal)
        {
            if (_variables.ContainsKey(index))
                throw new ProgrammableRelayException(Resources.VariableIdAlreadyExists);

            var variable = _generator.CreateArrayVariable(type, storage);

            _variables.Add(index, variable);

            // A new array always starts with every element set to zero, one per element of the
            // type's length.
            variable.Value = new VariableValueAsArray(Enumerable.Repeat(0, type.GetLength()).Cast<object>());

            return variable;
        }

        public BaseVariable CreateArrayVariableByReferences(int index, ArrayType type, object defaultValue, ArrayVariableReferencesData referencesData, StorageType storage)
        {
            if (_variables.ContainsKey(index))
                throw new ProgrammableRelayException(Resources.VariableIdAlreadyExists);

            // Non-retain arrays choose storage from the array references together with every
            // element reference.
            var storageMem = storage == StorageType.Retain
                ? _generator.DetermineRetainArrayVariableStorage(referencesData)
                : _generator.DetermineVariableStorage(referencesData.ArrayReferences
                    .Union(referencesData.ElementReferences.Values.SelectMany(item => item)));

            // Если запрошено хранение в Retain, а его нет - назначаем во временную память
            if (storageMem == StorageType.Retain && !DeviceDescription.ExistTypeStorage(Generator.DeviceDescription, StorageType.Retain))
            {
                storageMem = StorageType.Temporal;
            }

            var variable = _generator.CreateArrayVariable(type, storageMem);

            _variables.Add(index, variable);

            // The decision uses the requested storage, not the storage chosen above, so retain
            // defaults apply even if storage fell back to Temporal.
            if (storage == StorageType.Retain)
            {
                // Конвертировать считанные из описания объекты в соответствии с типом элемента массива
                    var val = (defaultValue as object[] ?? throw new InvalidOperationException())
                        .Select(value => VariableValueConverter.Instance.ConvertTo(value, type.ElementType))
                        .ToArray();

                    var template = variable.Template as VariableArrayTemplate ?? throw new InvalidOperationException();

                    // Значения переменных и значения по умолчанию пересчитываются 
                    variable.Value = new VariableValueAsArray(val);
                    variable.Template.DefaultValue = defaultValue;
                    // The converted defaults are expected to have at least as many items as the
                    // array has elements.
                    for (var i = 0; i < variable.Elements.Count; i++)
                    {
                        variable.Elements[i].Value = val[i];
                        template.Elements[i].DefaultValue = val[i];
                    }
            }
            else
            {
                variable.Value = new VariableValueAsArray(Enumerable.Repeat(0, type.GetLength()).Cast<object>());
            }


            return variable;
        }

        /// <summary>
        /// Получить переменную входной цепи
        /// </summary>
        /// <param name="variableOffsetWithinGroup">Смещение внутри группы</param>
        /// <returns>Созданная переменная</returns>
        public BaseVariable GetInputNetworkVariable(in VariableOffsetWithinGroup variableOffsetWithinGroup)
        {
            BaseVariable result;
            return _inputNetworks.TryGetValue(variableOffsetWithinGroup, out result) ? result : null;
        }

        /// <summary>
        /// Создать переменную входной цепи
        /// </summary>
        /// <param name="variableOffsetWithinGroup">Смещение внутри группы</param>
        /// <param name="type">Тип переменной</param>
        /// <param name="defaultValue">Значение по умолчанию</param>
        /// <param name="isRetain"></param>
        /// <returns>Созданная переменная</returns>
        public BaseVariable CreateInputNetworkVariable(in VariableOffsetWithinGroup variableOffsetWithinGroup, VariableType type, object defaultValue, bool isRetain)
        {
            var variable = _generator.CreateNetworkVariable(type, _generator.DetermineInputNetworkVariableStorage(), variableOffsetWithinGroup.Offset);
            // Default values are applied only to retained network variables; others keep the value
            // the generator gave them.
            if (defaultValue!=null && isRetain)
            {
                variable.Value = defaultValue;
            }

            // Dictionary.Add throws if this offset already has an input variable.
            _inputNetworks.Add(variableOffsetWithinGroup, variable);

            return variable;
        }


        /// <summary>
        /// Получить выходную переменную
        /// </summary>
        /// <param name="variableOffsetWithinGroup">Смещение внутри группы</param>
        /// <returns>Созданная переменная</returns>
        public BaseVariable GetOutputNetworkVariable(in VariableOffsetWithinGroup variableOffsetWithinGroup)
        {
            BaseVariable result;
            return _outputNetworks.TryGetValue(variableOffsetWithinGroup, out result) ? result : null;
        }

        /// <summary>
        /// Создать выходную переменную
        /// </summary>
        /// <param name="variableOffsetWithinGroup">Смещение внутри группы</param>
        /// <param name="type">Тип переменной</param>
        /// <param name="defaultValue">Значение по умолчанию</param>
        /// <param name="isRetain"></param>
        /// <returns>Созданная переменная</returns>
        public BaseVariable CreateOutputNetworkVariable(in VariableOffsetWithinGroup variableOffsetWithinGroup, VariableType type, object defaultValue, bool isRetain)
        {
            var variable = _generator.CreateNetworkVariable(type, _generator.DetermineOutputNetworkVariableStorage(), variableOffsetWithinGroup.Offset);
            if (defaultValue != null && isRetain)
            {
                variable.Value = defaultValue;
            }

            // Dictionary.Add throws if this offset already has an output variable.
            _outputNetworks.Add(variableOffsetWithinGroup, variable);

            return variable;
        }

        /// <summary>
        /// Вернуть ID входной переменной
        /// </summary>
        /// <param name="inputNo">Номер входа для входной переменной</param>
        /// <returns>ID переменной или ноль, если не определена</returns>
        public int GetInput(int inputNo)
        {
            return _generator.GetInput(inputNo);
        }

        /// <summary>
        /// Вернуть ID часовой переменной
        /// </summary>
        /// <returns>ID переменной или ноль, если не определена</returns>
        public int GetClock()
        {
            // First throws if no clock variable exists, so zero is never returned here.
            return _generator.GetVariables().First(item => item.Template.StorageType==StorageType.Clock).Id;
        }

        /// <summary>
        /// Вернуть ID переменной дня недели RS30 и RS40
        /// </summary>
        /// <returns>ID переменной или ноль, если не определена</returns>
        public int GetWeek()
        {
            // First throws if no variable is named RTC.Day.
            return _generator.GetVariables().First(item => string.Equals(item.Template.Name, "RTC.Day", StringComparison.Ordinal)).Id;
        }

        /// <summary>
        /// Вернуть ID выходной переменной
        /// </summary>
        /// <param name="outputNo">Номер выхода для выходной переменной</param>
        /// <returns>ID переменной или ноль, если не определена</returns>
        public int GetOutput(int outputNo)
        {
            return _generator.GetOutput(outputNo);
        }

        /// <summary>
        /// Получить константу
        /// </summary>
        /// <param name="networkVariable">Идентификатор смещения константы</param>
        /// <param name="defaultValue">Значение константы</param>
        /// <param name="type">Тип константы</param>
        /// <returns></returns>
        public BaseVariable GetConstant(int networkVariable, object defaultValue, VariableType type)
        {
            // Constants are created once per id; later calls return the existing variable and
            // ignore the new value and type.
            if (!_variables.ContainsKey(networkVariable))
            {
                var variable = _generator.CreateVariable(type, StorageType.Constant);
                variable.Value = defaultValue;

                _variables.Add(networkVariable, variable);
            }

            return _variables[networkVariable];
        }

        /// <summary>
        /// Возвращает экземпляр ФБ для элемента
        /// </summary>
        /// <param name="element">Кью-Ди идентификатор элемента</param>
        /// <param name="typeFb">Тип функционального блока</param>
        /// <returns>Готовый экземпляр функционального блока</returns>
        public FunctionalBlockInstance GetBlockInstanceForElement(object element, FB typeFb)
        {
            FunctionalBlockInstance functionalBlockInstance;
            // One instance per element key; typeFb is used only on first creation.
            if (!ListBlockInstance.TryGetValue(element, out functionalBlockInstance))
            {
                functionalBlockInstance = Generator.CreateBlockInstance(typeFb);
                ListBlockInstance[element] = functionalBlockInstance;
            }

            return functionalBlockInstance;
        }

        /// <summary>
        /// Получить следующий индекс для переменной
        /// </summary>
        /// <returns>Индекс переменной</returns>
        public int GetNextIndexVariable()
        {
            // The first index handed out after a reset is 1, because the counter is incremented
            // before it is returned.
            return Interlocked.Increment(ref _indexVariableCounter);
        }

        /// <summary>
        /// Сохранить начальный индекс для переменной
        /// </summary>
        public void SaveBeginIndexVariable()
        {
            _beginIndexVariable = _indexVariableCounter;
        }

        /// <summary>
        /// Вернуть сохранённый ранее индекс переменной
        /// </summary>
        public void LoadBeginIndexVariable()
        {
            _indexVariableCounter = _beginIndexVariable;
        }

        /// <summary>
        /// Сформировать код
        /// </summary>
        /// <returns>Готовый к работе код</returns>
        public ReadOnlyCollection<int> GetCode()
        {
            if (_lazyCodeLines.Count > 0)
            {
                // Inserting from the highest position down keeps lower positions valid; ascending
                // order would shift every later insert.
                foreach (var (position, getCodeLines) in _lazyCodeLines.OrderByDescending(item => item.position))
                {
                    _codeLine.InsertRange(position, getCodeLines());
                }

                // Clearing prevents a second GetCode from inserting the same lines again.
                _lazyCodeLines.Clear();
            }

            return _codeLine.AsReadOnly();
        }

        /// <summary>
        /// Возвращает кол-во инструкций в коде без учёта их минимального блока для процессора
        /// </summary>
        /// <returns></returns>
        public int GetCodeSize()
        {
            // This count does not include pending lazy lines until GetCode has merged them.
            return _codeLine.Count;
        }

        /// <summary>
        /// Положить значение на вершину стека
        /// </summary>
        /// <param name="value">Значение</param>
        public void PushStackValue(byte[] value, Func<string> getName = null)
        {
            _stack.PushValue(value, getName);
        }

        public void PushStackVariable(BaseVariable variable, Func<string> getName = null)
        {
            _stack.PushVariable(variable, getName);
        }

        /// <summary>
        /// Снять значение с вершины стека
        /// </summary>
        /// <returns>Значение</returns>
        public StackCell PopStackCell()
        {
            return _stack.Pop();
        }

        /// <summary>
        /// Вернуть набор значений стека без его очистки
        /// </summary>
        /// <returns>Набор значений стека</returns>
        public IEnumerable<StackCell> GetStackCells()
        {
            return _stack.GetCells();
        }

        public ProgramSnapshot GetSnapshot()
        {
            // The snapshot copies the stack cells into a list, but the cells themselves are shared
            // objects.
            return new ProgramSnapshot(_stack.GetCells(), _instructionCount);
        }
    }
}
