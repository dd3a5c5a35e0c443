/*
 * Event carrying the id of an interface model together with the object and field that refer to it.
 * The constructor checks the field handle first, then the id, then the target, and it rejects a
 * default handle, an empty id or a null target with ArgumentNullException.
 */
using System;
using Jalmenex.General;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.InterfaceRs485.Models
{
    public sealed class ReferenceToInterfaceDiscoveredEvent : DomainEvent
    {
        public Guid InterfaceModelUId { get; }
        public object Target { get; }
        public RuntimeFieldHandle FieldHandle { get; }

        public ReferenceToInterfaceDiscoveredEvent(
            Guid interfaceModelUId, object target, RuntimeFieldHandle fieldHandle)
        {
            if (fieldHandle == default(RuntimeFieldHandle))
                throw new ArgumentNullException(nameof(fieldHandle));
            if (interfaceModelUId == default(Guid))
                throw new ArgumentNullException(nameof(interfaceModelUId));
            InterfaceModelUId = interfaceModelUId;
            Target = target ?? throw new ArgumentNullException(nameof(target));
            FieldHandle = fieldHandle;
        }
    }
}
