/*
 * Serves as the base exception for memory pool errors such as NotReservedAllocException and
 * UnsupportedSizeException, and derives from ProgrammableRelayException. Its constructors only
 * forward to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace Jalmenex.ProgrammableRelay.Exceptions
{
    /// <summary>
    /// Исключение нехватки памяти
    /// </summary>
    [global::System.Serializable]
    public class MemoryPoolException : ProgrammableRelayException
    {
        public MemoryPoolException() { }
        public MemoryPoolException(string message) : base(message) { }
        public MemoryPoolException(string message, Exception inner) : base(message, inner) { }
        protected MemoryPoolException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context) { }
    }
}
