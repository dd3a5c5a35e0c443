using System;

namespace Jalmenex.ProgrammedRelay
{
    /// <summary>
    /// Класс - исключение, которое генерируется при ошибках компиляции в объект программы.
    /// </summary>
    internal class CompilerException : Exception
    {
        /// <summary>
        /// Конструктор класса - исключения.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        internal CompilerException(String message) 
            : base(message)
        { }
    }
}
