/*
 * Domain event signalling that the variable info with the given Guid was renamed; the new name
 * itself is not carried.
 */
using System;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.Events
{
public sealed class VariableNameChangedEvent : DomainEvent
{
public VariableNameChangedEvent(Guid variableInfoGuid)
{
VariableInfoGuid = variableInfoGuid;
}

public Guid VariableInfoGuid { get; }
}
}
