/*
 * A domain event type that adds no data of its own to DomainEvent.
 */
using Jalmenex.General;

#nullable disable

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Events;

internal class ElementPropertyChangedEvent : DomainEvent
{
}
