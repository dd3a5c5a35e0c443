/*
 * Exception raised when a reference to a variable cannot be resolved; its constructors build the
 * message from localized resource templates.
 */
using System;

namespace Jalmenex.ProgrammableRelay.Exceptions
{
[Serializable]
public class InvalidReferenceException : Exception
{
public InvalidReferenceException()
{
}

/// <summary>
/// The reference and the descriptor enter the template through their string forms, so their
/// ToString output shapes the message.
/// </summary>
public InvalidReferenceException(BaseReferenceToVariableDescriptor reference,
IVariableDescriptor variableDescriptor) : base(string.Format(Properties.Resources.WasDiscoveredInvalidReferenceToVariable,
reference, variableDescriptor))
{
}

public InvalidReferenceException(BaseReferenceToVariableDescriptor reference)
: base(string.Format(Properties.Resources.WasDiscoveredInvalidReference, reference))
{
}

/// <summary>
/// Uses the same template as the reference-object overload, for callers that only have the
/// reference as text.
/// </summary>
public InvalidReferenceException(string reference)
: base(string.Format(Properties.Resources.WasDiscoveredInvalidReference, reference))
{
}

protected InvalidReferenceException(
  System.Runtime.Serialization.SerializationInfo info,
  System.Runtime.Serialization.StreamingContext context) : base(info, context)
{
}
}
}
