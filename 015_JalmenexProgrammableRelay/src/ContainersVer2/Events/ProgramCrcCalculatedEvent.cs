/*
 * Domain event that carries a program CRC; only this assembly can create it.
 */
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.ContainersVer2.Events;

public class ProgramCrcCalculatedEvent : DomainEvent
{
    public uint Crc { get; }

    internal ProgramCrcCalculatedEvent(uint crc)
    {
        Crc = crc;
    }
}
