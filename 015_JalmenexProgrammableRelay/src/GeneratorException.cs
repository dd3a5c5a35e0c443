/*
 * Exception type for program generation failures, derived from ProgrammableRelayException; the
 * parameterless constructor uses a default resource message, and the protected constructor
 * supports serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Исключение, которое генерируется при ошибках генератора программы
    /// </summary>
    [Serializable]
    public class GeneratorException : ProgrammableRelayException
    {
        public GeneratorException()
            : base(Properties.Resources.GenerateProgramException)
        {
        }

        public GeneratorException(string message) : base(message)
        {
        }

        public GeneratorException(string message, Exception inner) : base(message, inner)
        {
        }

        protected GeneratorException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
