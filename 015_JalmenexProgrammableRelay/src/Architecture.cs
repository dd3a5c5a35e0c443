using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Архитектура ОС
    /// </summary>
    [Serializable]
    public class Architecture
    {
        /// <summary>
        /// Выравнивание (alignment) (байт) 
        /// </summary>
        private int alignment = 4;
        /// <summary>
        /// Размер указателя pointerSize (байт)
        /// </summary>
        private int pointerSize = 4;
        /// <summary>
        /// Размер команды instructionSize (байт)
        /// </summary>
        private int instructionSize = 1;
        /// <summary>
        /// Размер ячейки стека (байт)
        /// </summary>
        private int stackCellSize = 4;
        /// <summary>
        /// Глубина стека (байт)
        /// </summary>
        private int stackDepth = 4;
        /// <summary>
        /// Descrition networks storages
        /// </summary>
        private List<StorageDescription> storageDescriptions = new List<StorageDescription>();

        /// <summary>
        /// When this field is not assigned, it holds the enum's default value.
        /// </summary>
        private ArchitectureId id;

        /// <summary>Максимальное кол-во функциональных блоков.</summary>
        public int MaxCountFB { get { return 1 << (instructionSize * 8 - 2); } }
        
        /// <summary>Максимальное кол-во переменных.</summary>
        public int MaxCountVariable { get { return 1 << (instructionSize * 8 - 1); } }

        /// <summary>Идентификатор архитектуры</summary>
        public ArchitectureId Id { get { return id; } set { id = value; } }

        /// <summary>Выравнивание (alignment) (байт)</summary>
        public int Alignment { get { return alignment; } set { alignment = value; } }
        /// <summary>Размер указателя pointerSize (байт)</summary>
        public int PointerSize { get { return pointerSize; } set { pointerSize = value; } }
        /// <summary>Размер команды instructionSize (байт)</summary>
        public int InstructionSize { get { return instructionSize; } set { instructionSize = value; } }
        /// <summary>Размер ячейки стека (байт)</summary>
        public int StackCellSize { get { return stackCellSize; } set { stackCellSize = value; } }
        /// <summary>Глубина стека (байт)</summary>
        public int StackDepth { get { return stackDepth; } set { stackDepth = value; } }
        public List<StorageDescription> StorageDescriptions { get { return storageDescriptions; } set { storageDescriptions = value; } }

        /// <summary>
        /// Размер в байтах значения указанного типа.
        /// </summary>
        /// <param name="valueType">Тип значения.</param>
        /// <returns>Размер в байтах значения указанного типа.</returns>
        /// <exception cref="Jalmenex.ProgrammableRelay.ArchitectureException">Указанная типа данных неизвестна данной архитектуре.</exception>
        public static int SizeOf(VariableType valueType)
        {
            // Sizes are fixed and do not depend on the instance, which is why this method is
            // static.
            switch (valueType)
            {
                case VariableType.Boolean:
                case VariableType.Byte:
                    return 1;
                case VariableType.UInt:
                    return 2;
                case VariableType.Long:
                case VariableType.Float:
                case VariableType.Boolean32:
                    return 4;
            }

            // Any type not listed above, including arrays, throws here.
            throw new ArchitectureException(string.Format(Properties.Resources.String1, valueType));
        }

        public IEnumerable<StorageDescription> GetNetworkDescriptions()
        {
            // Yields at most one NetInput and then at most one NetOutput, always in that order.
            // Duplicate descriptions after the first are ignored.
            var netInput = storageDescriptions.FirstOrDefault(item => item.StorageType == StorageType.NetInput);

            if (netInput != null)
            {
                yield return netInput;
            }

            var netOutput = storageDescriptions.FirstOrDefault(item => item.StorageType == StorageType.NetOutput);

            if (netOutput != null)
            {
                yield return netOutput;
            }
        }
    }
}
