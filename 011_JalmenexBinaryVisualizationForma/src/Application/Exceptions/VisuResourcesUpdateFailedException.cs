/*
 * Sealed exception type that takes only a message and adds no data of its own.
 */
using System;

namespace Jalmenex.BinaryVisualizationFormat.Application.Exceptions
{
    public sealed class VisuResourcesUpdateFailedException : Exception
    {
        public VisuResourcesUpdateFailedException(string message) : base(message) { }
    }
}
