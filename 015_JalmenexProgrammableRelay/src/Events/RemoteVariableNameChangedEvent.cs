/*
 * Domain event announcing a name change of a remote variable, carrying the variable's Guid and a
 * second Guid for the variable model.
 */
using System;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.Events
{
public sealed class RemoteVariableNameChangedEvent : DomainEvent
{
public RemoteVariableNameChangedEvent(Guid variableUniqueId, Guid variableModelUniqueIo)
{
VariableUniqueId = variableUniqueId;
VariableModelUniqueId = variableModelUniqueIo;
}

public Guid VariableUniqueId { get; }

public Guid VariableModelUniqueId { get; }
}
}
