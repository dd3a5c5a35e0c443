/*
 * Domain event carrying a localized out-of-memory message; FromStorageType picks the resource text
 * for the storage area that ran out.
 */
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.Events
{
public sealed class OutOfMemoryEvent : DomainEvent
{
public string Message { get; }

internal OutOfMemoryEvent(string message)
{
Message = message;
}

internal static OutOfMemoryEvent FromStorageType(StorageType storageType)
{
string message;
// Temporal, Retain and SystemRetain each get their own text; every other storage type falls back
// to the general out-of-memory message.
switch (storageType)
{
case StorageType.Temporal:
message = Properties.Resources.OutOfTemporal;
break;
case StorageType.Retain:
message = Properties.Resources.OutOfRetain;
break;
case StorageType.SystemRetain:
message = Properties.Resources.OutOfSystemRetain;
break;
default:
message = Properties.Resources.OutOfMemory;
break;
}
return new OutOfMemoryEvent(message);
}
}
}
