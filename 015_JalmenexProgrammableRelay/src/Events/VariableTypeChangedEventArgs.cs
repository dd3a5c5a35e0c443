/*
 * Standard EventArgs payload with the previous and new VariableType, used with .NET events rather
 * than as a DomainEvent.
 */
using System;

namespace Jalmenex.ProgrammableRelay.Events
{
public class VariableTypeChangedEventArgs: EventArgs
{
public VariableTypeChangedEventArgs(VariableType oldValue, VariableType newValue)
{
OldValue = oldValue;
NewValue = newValue;
}

public VariableType OldValue { get; }

public VariableType NewValue { get; }
}
}
