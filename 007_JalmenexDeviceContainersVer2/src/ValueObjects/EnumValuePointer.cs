using System;

namespace Jalmenex.DeviceContainersVer2.ValueObjects
{
    /// <summary>
    /// Указатель на значение перечисления.
    /// </summary>
    public sealed class EnumValuePointer : IComparable
    {
        /// <summary>
        /// Пустой указатель.
        /// </summary>
        public static EnumValuePointer Empty { get; } =
            new EnumValuePointer(-1, -1);

        /// <summary>
        /// Хранит позицию в строке узла КНФ.
        /// </summary>
        private readonly int _value;

        /// <summary>
        /// Начальный индекс в глобальном пространстве строки.
        /// </summary>
        private readonly int _startIndex;

        /// <summary>
        /// Возвращает позицию в строке.
        /// </summary>
        public int ValueIndex
        {
            // -1 in Empty; TotalIndex is only valid when this is not negative.
            get { return _value; }
        }

        /// <summary>
        /// Возвращает начальный индекс в глобальном пространстве строки.
        /// </summary>
        public int FirstLineIndex
        {
            get { return _startIndex; }
        }

        /// <summary>
        /// Возвращает общую позицию среди линеек с учётом линейки по или нет.
        /// </summary>
        public int TotalIndex
        {
            get
            {
                // Example: value 3 with start 10 gives 13. With no global start (-1), value 3
                // gives 3.
                if (_value >= 0)
                    return IsGlobalPointer() ? _value + _startIndex : _value;
                // A negative position, as in Empty, has no total index.
                throw new System.InvalidOperationException();
            }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="EnumValuePointer"/>.
        /// </summary>
        public EnumValuePointer()
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="EnumValuePointer"/>.
        /// </summary>
        public EnumValuePointer(int value, int startIndex = -1)
        {
            _value = value;
            _startIndex = startIndex;
        }

        /// <summary>
        /// Возвращает строковое представление позиции в строке.
        /// </summary>
        /// <returns>
        /// Позиция в строке в виде <see cref="T:System.String"/>.
        /// </returns>
        public override string ToString()
        {
            return _value.ToString();
        }

        /// <summary>
        /// Compares its current value to a specified Object.
        /// </summary>
        /// <param name="obj">
        /// An Object derived from EnumValuePointer.
        /// </param>
        /// <returns>
        /// A signed number indicating the relative values of this instance and the value parameter.
        /// </returns>
        public int CompareTo(object obj)
        {
            var enumValuePointer = obj as EnumValuePointer;
            // Anything that is not a pointer, including null, compares as equal.
            if (enumValuePointer == null) return 0;
            // Only the position is compared; the start index is ignored.
            return _value.CompareTo(enumValuePointer._value);
        }

        /// <summary>
        /// Возвращает значение, определяющее наследует ли указатели значения из глобального словаря.
        /// </summary>
        public bool IsGlobalPointer()
        {
            // A start index of zero or more means the position is offset into a shared line space.
            return _startIndex >= 0;
        }
    }
}
