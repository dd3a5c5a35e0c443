/*
 * Domain event for a remote variable whose value type changed, carrying the variable info and
 * variable model Guids together with the old and new VariableType.
 */
using System;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.Events
{
public sealed class RemoteVariableTypeChangedEvent : DomainEvent
{
public RemoteVariableTypeChangedEvent(Guid variableInfoGuid, Guid variableModelGuid, VariableType oldValue, VariableType newValue)
{
VariableInfoGuid = variableInfoGuid;
VariableModelGuid = variableModelGuid;
OldValue = oldValue;
NewValue = newValue;
}

public Guid VariableInfoGuid { get; }

public Guid VariableModelGuid { get; }

public VariableType OldValue { get; }

public VariableType NewValue { get; }
}
}
