/*
 * Exception for a transition whose target cannot be found. It offers the usual constructor set,
 * including the protected serialization constructor that the [Serializable] attribute pairs with.
 */
using System;
using System.Runtime.Serialization;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions;

[Serializable]
public class TransitionTargetNotFoundException : Exception
{
    public TransitionTargetNotFoundException(string message) : base(message)
    {
    }

    public TransitionTargetNotFoundException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Wraps only an inner exception. The base receives an empty message rather than the default
    /// one Exception would supply.
    /// </summary>
    public TransitionTargetNotFoundException(Exception innerException) : base("", innerException)
    {

    }

    protected TransitionTargetNotFoundException(SerializationInfo info, StreamingContext context) 
        : base(info, context)
    {
    }

    public TransitionTargetNotFoundException()
    {
    }
}
