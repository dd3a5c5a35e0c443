/*
 * Domain event pairing a variable info Guid with its VariableType before and after a change; the
 * constructor takes the types before the Guid.
 */
using System;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.Events
{
public class VariableTypeChangedEvent: DomainEvent
{
public VariableTypeChangedEvent(VariableType oldValue, VariableType newValue, Guid variableInfoGuid)
{
NewValue = newValue;
VariableInfoGuid = variableInfoGuid;
OldValue = oldValue;
}

public Guid VariableInfoGuid { get; }

public VariableType OldValue { get; }

public VariableType NewValue { get; }
}
}
