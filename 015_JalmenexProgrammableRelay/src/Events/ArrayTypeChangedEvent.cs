/*
 * Domain event recording that a variable info, identified by its Guid, switched from one array
 * type to another; it holds only the three constructor values.
 */
using System;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.Events
{
public sealed class ArrayTypeChangedEvent : DomainEvent
{
public ArrayTypeChangedEvent(Guid variableInfoUid, ArrayType oldValue, ArrayType newValue)
{
VariableInfoUid = variableInfoUid;
OldValue = oldValue;
NewValue = newValue;
}

public Guid VariableInfoUid { get; }

public ArrayType OldValue { get; }

public ArrayType NewValue { get; }
}
}
