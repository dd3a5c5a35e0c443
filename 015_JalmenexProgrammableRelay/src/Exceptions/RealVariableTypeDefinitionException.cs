/*
 * Exception for an invalid definition of a real variable's type, offering the standard message,
 * inner-exception and serialization constructors; it adds no data of its own.
 */
using System;

namespace Jalmenex.ProgrammableRelay.Exceptions
{
[Serializable]
public class RealVariableTypeDefinitionException : Exception
{
public RealVariableTypeDefinitionException()
{
}

public RealVariableTypeDefinitionException(string message) : base(message)
{
}

public RealVariableTypeDefinitionException(string message, Exception inner) : base(message, inner)
{
}

protected RealVariableTypeDefinitionException(
  System.Runtime.Serialization.SerializationInfo info,
  System.Runtime.Serialization.StreamingContext context) : base(info, context)
{
}
}
}
