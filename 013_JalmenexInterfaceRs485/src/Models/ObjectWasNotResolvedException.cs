using System;


namespace Jalmenex.InterfaceRs485.Models
{
    /// <summary>
    /// Internal, so code outside this assembly can only catch it as a plain Exception.
    /// </summary>
    internal class ObjeсtWasNotResolvedException : Exception
    {
        public ObjeсtWasNotResolvedException() { }

        public ObjeсtWasNotResolvedException(string message) : base(message) { }

        public ObjeсtWasNotResolvedException(string message, Exception inner) : base(message, inner) { }
    }
}
