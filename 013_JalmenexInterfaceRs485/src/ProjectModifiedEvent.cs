using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces.DomainEvents;

/// <summary>
/// Raised whenever a setting of the project changes, so the project is marked unsaved.
/// </summary>
public sealed class ProjectModifiedEvent : DomainEvent
{
}
