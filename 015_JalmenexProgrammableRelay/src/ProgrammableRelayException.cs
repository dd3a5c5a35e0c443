using System;
using System.Runtime.Serialization;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Исключение в ПР
    /// </summary>
    [global::System.Serializable]
    public class ProgrammableRelayException : ApplicationException
    {
        /// <summary>
        /// Создать экземпляр класса
        /// </summary>
        public ProgrammableRelayException() { }
        /// <summary>
        /// Создать экземпляр класса
        /// </summary>
        public ProgrammableRelayException(string message) : base(message) { }
        /// <summary>
        /// Создать экземпляр класса
        /// </summary>
        public ProgrammableRelayException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Создать экземпляр класса
        /// </summary>
        protected ProgrammableRelayException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context) { }
    }
}
