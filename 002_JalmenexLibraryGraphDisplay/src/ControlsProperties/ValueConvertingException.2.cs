/*
 * An exception type for value conversion failures that adds nothing to Exception; the protected
 * constructor is the one serialization uses to rebuild a [Serializable] exception.
 */
using System.Runtime.Serialization;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties;

[Serializable]
internal class ValueConvertingException: Exception
{
    public ValueConvertingException()
    {
    }

    public ValueConvertingException(string? message) : base(message)
    {
    }

    public ValueConvertingException(string? message, Exception? innerException) : base(message, innerException)
    {
    }

    protected ValueConvertingException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
