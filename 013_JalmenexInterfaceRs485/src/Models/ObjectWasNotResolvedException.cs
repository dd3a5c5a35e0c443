/*
 * Raised by the unresolved models and descriptors. Because the class is internal, outside
 * assemblies can catch it only as Exception.
 */
using System;


namespace Jalmenex.InterfaceRs485.Models
{
    internal class ObjectWasNotResolvedException : Exception
    {
        public ObjectWasNotResolvedException() { }

        public ObjectWasNotResolvedException(string message) : base(message) { }

        public ObjectWasNotResolvedException(string message, Exception inner) : base(message, inner) { }
    }
}
