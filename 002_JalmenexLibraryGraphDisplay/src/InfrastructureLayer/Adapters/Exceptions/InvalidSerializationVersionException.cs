/*
 * Exception type that only carries a message and has no inner-exception constructor.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Exceptions;

public class InvalidSerializationVersionException : Exception
{
    public InvalidSerializationVersionException(string message) : base(message)
    { }
}
