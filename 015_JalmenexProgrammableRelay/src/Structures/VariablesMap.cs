using System;

namespace Jalmenex.ProgrammableRelay.Structures
{
    class VariablesMap
    {
        /// <summary>
        /// Получает размер контейнера переменных.
        /// </summary>
        /// <param name="countVariables">Количество переменных.</param>
        /// <param name="architecture">Архитектура модуля</param>
        /// <returns>Размер контейнера переменных.</returns>
        public static Int32 GetSize(Int32 countVariables, Architecture architecture)
        {
            // A temporary map with empty descriptors is used only for measuring; its size includes
            // the 2-byte count prefix.
            var map = new VariablesMap { variables = new VariableDescriptor[countVariables] };
            return Bingo.SizeOf(map, architecture);
        }

        /// <summary>
        /// Хранит переменные, количество которых записывается в первых двух байтах.
        /// </summary>
        [BingoArray(LengthSizeOf = 2)]
        public VariableDescriptor[] variables;
    }

    /// <summary>
    /// Описывает дескриптор переменной в списке переменных.
    /// </summary>
    public class VariableDescriptor
    {
        /// <summary>
        /// Задает адрес переменной в буфере переменных.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        public Int32 variableAddress;

        /// <summary>
        /// Задает атрибуты переменной.
        /// </summary>
        public Int32 variableAttributes;
    }
}
