using System;
using System.Collections.Generic;

using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    /// Группа переменных. 
    /// Кол-во переменных может варьироваться от 1,
    /// в зависимости от момента формирования
    /// и от кол-та подходящих для объединения переменных.
    /// </summary>
    public sealed class ModbusRequestGroup : ValueObject<ModbusRequestGroup>
    {
        /// <summary>
        /// Первая в группе переменная
        /// </summary>
        public IModbusVariableInfo FirstVariable { get; }

        /// <summary>
        /// Идентификаторы переменных в группе
        /// </summary>
        public IReadOnlyList<Guid> VariableIds { get; }

        /// <summary>
        /// Тип переменной
        /// </summary>
        public VariableType Type { get; }

        /// <summary>
        /// Бит
        /// </summary>
        public uint Bit { get; }

        /// <summary>
        /// Дескриптор чтения
        /// Общий для переменных, положенных в эту группу
        /// </summary>
        public IVariableDescriptor StartReadingVariableDescriptor { get; }

        /// <summary>
        /// Дескриптор записи
        /// Общий для переменных, положенных в эту группу
        /// </summary>
        public IVariableDescriptor StartWritingVariableDescriptor { get; }

        /// <summary>
        /// Дескриптор записанности
        /// Общий для переменных, положенных в эту группу
        /// </summary>
        public IVariableDescriptor RwStatusVariableDescriptor { get; }

        /// <summary>
        /// Запись ведется по изменению для переменных, положенных в эту группу
        /// </summary>
        public bool WritedVariableToChanged { get; }

        /// <summary>
        /// Кол-во регистров в группе
        /// </summary>
        public int RegisterCount { get; }

        /// <summary>
        /// Функция для чтения
        /// Общая для переменных, положенных в эту группу
        /// </summary>
        public byte ReadFunction { get; }

        /// <summary>
        /// Функция для записи
        /// Общая для переменных, положенных в эту группу
        /// </summary>
        public byte WriteFunction { get; }

        /// <summary>
        /// Адрес регистра начала группы
        /// </summary>
        public uint RegisterNumber { get; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="firstVariable">Первая в группе переменная</param>
        /// <param name="variableIds">Идентификаторы переменных в группе</param>
        /// <param name="startReadingVariableDescriptor">Дескриптор чтения</param>
        /// <param name="startWritingVariableDescriptor">Дескриптор записи</param>
        /// <param name="writedVariableToChanged">Запись ведется по изменению</param>
        /// <param name="readFunction">Функция для чтения</param>
        /// <param name="writeFunction">Функция для записи</param>
        public ModbusRequestGroup(
            IModbusVariableInfo firstVariable,
            IReadOnlyList<Guid> variableIds,
            IVariableDescriptor startReadingVariableDescriptor,
            IVariableDescriptor startWritingVariableDescriptor,
            bool writedVariableToChanged,
            byte readFunction,
            byte writeFunction)
        {
            // A group must have a first variable; its type, bit, status descriptor, register count
            // and register number are copied from it.
            FirstVariable = firstVariable ?? throw new ArgumentNullException(nameof(firstVariable));
            // The list is stored without a copy or null check; the builder passes a fresh array
            // each time.
            VariableIds = variableIds;
            Type = firstVariable.Type;
            Bit = firstVariable.Bit;
            RwStatusVariableDescriptor = firstVariable.RwStatusVariableDescriptor;
            // RegisterCount comes from the first variable only, not the whole group, so two groups
            // with equal first variables agree on it even if their length differs.
            RegisterCount = firstVariable.GetRegisterCount();
            RegisterNumber = firstVariable.GetRegisterNumber();
            ReadFunction = readFunction;
            StartReadingVariableDescriptor = startReadingVariableDescriptor;
            WriteFunction = writeFunction;
            WritedVariableToChanged = writedVariableToChanged;
            StartWritingVariableDescriptor = startWritingVariableDescriptor;
        }

        /// <summary>
        /// Equality is by value: every scalar attribute plus each variable id in order, so the same
        /// ids in a different order make the groups unequal.
        /// </summary>
        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return FirstVariable;
            yield return Type;
            yield return Bit;
            yield return StartReadingVariableDescriptor;
            yield return StartWritingVariableDescriptor;
            yield return RwStatusVariableDescriptor;
            yield return WritedVariableToChanged;
            yield return RegisterCount;
            yield return ReadFunction;
            yield return WriteFunction;
            yield return RegisterNumber;
            foreach (var variableId in VariableIds)
            {
                yield return variableId;
            }
        }
    }
}
