/*
 * Internal exception type with the three standard constructors plus the protected serialization
 * constructor, which together with [Serializable] lets instances be restored through
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties
{
    [Serializable]
    internal class ValueConvertingException : Exception
    {
        public ValueConvertingException()
        {
        }

        public ValueConvertingException(string message) : base(message)
        {
        }

        public ValueConvertingException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ValueConvertingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
