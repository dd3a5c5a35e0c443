using System;

namespace Jalmenex.ProgrammableRelay.LowLevelStructures
{
    /// <summary>
    /// Atribute переменной
    /// </summary>
    public class VariableAttribute
    {
        /// <summary>
        /// Размер переменной.
        /// </summary>
        [BitfieldLength(7)]
        private readonly int _variableSize;

        /// <summary>
        /// Это должно быть zero.
        /// </summary>
        [BitfieldLength(1)]
        private readonly int _mustBeZero;

        /// <summary>
        /// Тип переменной.
        /// </summary>
        [BitfieldLength(3)]
        private readonly VariableParameterTypes _type;

        /// <summary>
        /// Зарезервировано.
        /// </summary>
        [BitfieldLength(5)]
        private readonly int _reserv;

        /// <summary>
        /// Размер массива.
        /// </summary>
        [BitfieldLength(15)]
        private readonly int _arraySize;

        /// <summary>
        ///  Это должно быть zero.
        /// </summary>
        [BitfieldLength(1)]
        private readonly int _mustBeZero2;

        /// <summary>
        /// Значение в параметре VariableAttribute.
        /// Функция вычислит биты VariableAttribute.
        /// </summary>
        public int Value
        {
            get
            {
                int count = 0;
                int res = 0;
                // Packing follows the order in which reflection returns the fields, which this
                // code takes to be the order of declaration, from bit 0 upward: size in bits 0 to
                // 6, then 1 bit, type in bits 8 to 10, 5 reserved bits, array size in bits 16 to
                // 30, then 1 bit.
                foreach (var fieldInfo in typeof(VariableAttribute).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                {
                    BitfieldLengthAttribute bitfield = (BitfieldLengthAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(BitfieldLengthAttribute), false);
                    // Values are not masked to their width, so a size of 128 or more spills over
                    // into the bits that follow. For example size 4, type 2, array 10 gives 4 |
                    // 2<<8 | 10<<16 = 0x000A0204.
                    res |= Convert.ToInt32(fieldInfo.GetValue(this)) << count;
                    count += Convert.ToInt32(bitfield.Length);
                }
                return res;
            }
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="variableSize">Размер переменной.</param>
        /// <param name="type">Тип переменной</param>
        /// <param name="arraySize">Размер массива</param>
        private VariableAttribute(int variableSize, VariableParameterTypes type, int arraySize)
        {
            _variableSize = variableSize;
            _type = type;
            _arraySize = arraySize;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="variableSize">Размер переменной</param>
        /// <param name="type">Тип переменной</param>
        public VariableAttribute(int variableSize, VariableParameterTypes type):this(variableSize,type,0)
        {
        }

        /// <summary>
        /// Конструктор для массива
        /// </summary>
        /// <param name="arraySize">Размер массива</param>
        /// <param name="variableSize">Размер переменной</param>
        /// <param name="type">Тип переменной</param>
        /// <returns></returns>
        public static VariableAttribute AsArray(int arraySize,int variableSize, VariableParameterTypes type)
        {
            // The array constructor is private so that the array size is set only through this
            // named factory; the other constructor passes 0.
            return new VariableAttribute(variableSize,type,arraySize);
        }

        /// <summary>
        /// Обозначение битовых полей
        /// </summary>
        [AttributeUsage(AttributeTargets.Field)]
        internal sealed class BitfieldLengthAttribute : Attribute
        {
            public UInt32 Length { get; }
            public BitfieldLengthAttribute(UInt32 length)
            {
                Length = length;
            }
        }
    }
}
