/*
 * Signals a shortage of memory during generation and derives from GeneratorException. It provides
 * the empty, message, message-with-inner and serialization constructors, each of which only
 * forwards to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace Jalmenex.ProgrammableRelay.Exceptions
{
    /// <summary>
    /// Исключение нехватки памяти
    /// </summary>
    [global::System.Serializable]
    public class GeneratorOutOfMemoryException : GeneratorException
    {
        public GeneratorOutOfMemoryException() { }
        public GeneratorOutOfMemoryException(string message) : base(message) { }
        public GeneratorOutOfMemoryException(string message, Exception inner) : base(message, inner) { }
        protected GeneratorOutOfMemoryException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context) { }
    }
}
