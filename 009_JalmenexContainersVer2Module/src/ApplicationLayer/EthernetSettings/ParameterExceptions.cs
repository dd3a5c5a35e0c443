/*
 * Two exception types, one for a failed parameter read and one for failed writes, each with the
 * three usual exception constructors.
 */
using System;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings
{
    public class ParameterNotReadException : Exception
    {
        public ParameterNotReadException() { }

        public ParameterNotReadException(string message) : base(message) { }

        public ParameterNotReadException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// WriteParametersService throws this when the apply step fails with InvalidOperationException,
    /// and it keeps that exception as the inner one.
    /// </summary>
    public class ParametersNotWrittenException : Exception
    {
        public ParametersNotWrittenException() { }

        public ParametersNotWrittenException(string message) : base(message) { }

        public ParametersNotWrittenException(string message, Exception inner) : base(message, inner) { }
    }
}
