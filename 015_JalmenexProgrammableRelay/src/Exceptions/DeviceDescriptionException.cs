/*
 * Exception for problems in a device description, with the usual message, inner-exception and
 * serialization constructors so it can pass through runtime serialization.
 */
using System;

namespace Jalmenex.ProgrammableRelay.Exceptions
{
[Serializable]
public class DeviceDescriptionException : Exception
{
public DeviceDescriptionException()
{
}

public DeviceDescriptionException(string message) : base(message)
{
}

public DeviceDescriptionException(string message, Exception inner) : base(message, inner)
{
}

protected DeviceDescriptionException(
  System.Runtime.Serialization.SerializationInfo info,
  System.Runtime.Serialization.StreamingContext context) : base(info, context)
{
}
}
}
