using System;
using System.Runtime.Serialization;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.Exceptions
{
    /// <summary>
    /// Исключение выделения не зарезервированной памяти
    /// </summary>
    [Serializable]
    public class NotReservedAllocException : MemoryPoolException
    {
        
        /// <summary>
        /// Создать экземпляр класса
        /// </summary>
        public NotReservedAllocException()
            : base(Resources.MemoryMustBeReservedBeforeAllocation)
        {
        }

        /// <summary>
        /// Создать экземпляр класса
        /// </summary>
        public NotReservedAllocException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Создать экземпляр класса
        /// </summary>
        public NotReservedAllocException(string message, Exception inner)
            : base(message, inner)
        {
        }
        /// <summary>
        /// Создать экземпляр класса
        /// </summary>
        protected NotReservedAllocException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        {
        }
    }
}
