using System;
using System.Runtime.Serialization;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Описывает исключительную ситуацию, возникшую при работе класса
    /// <see cref="Jalmenex.ProgrammableRelay.Architecture"/>.
    /// </summary>
    [Serializable()]
    public class ArchitectureException : ProgrammableRelayException
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ArchitectureException"/>.
        /// </summary>
        public ArchitectureException()
        {
        }
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ArchitectureException"/>.
        /// </summary>
        /// <param name="message">Сообщение об ошибке, объясняющие причину исключения.</param>
        public ArchitectureException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ArchitectureException"/>.
        /// </summary>
        /// <param name="message">Сообщение об ошибке, объясняющие причину исключения.</param>
        /// <param name="inner">Исключение, вызвавшее данное исключение.</param>
        public ArchitectureException(string message, Exception inner)
            : base(message, inner)
        {
        }
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ArchitectureException"/>.
        /// </summary>
        /// <param name="info">Данные для сериализации или десериализации объекта.</param>
        /// <param name="context">Контекст данного потока.</param>
        protected ArchitectureException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
