/*
 * Reports a variable size that the memory pool cannot handle, as a kind of MemoryPoolException.
 * The parameterless constructor supplies the VariableSizeNotSupported resource text, and the
 * others pass their message through unchanged.
 */
using System;
using System.Runtime.Serialization;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.Exceptions
{
    /// <summary>
    /// Неизвестный размер
    /// </summary>
    [global::System.Serializable]
    public class UnsupportedSizeException : MemoryPoolException
    {
        /// <summary>
        /// Создать экземпляр класса
        /// </summary>
        public UnsupportedSizeException()
            : base(Resources.VariableSizeNotSupported)
        {
        }

        public UnsupportedSizeException(string message)
            : base(message)
        {
        }
        public UnsupportedSizeException(string message, Exception inner)
            : base(message, inner)
        {
        }
        /// <summary>
        /// This constructor is needed for the Serializable attribute to work, because the runtime
        /// calls it to rebuild the exception from serialized data.
        /// </summary>
        protected UnsupportedSizeException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        {
        }
    }
}
