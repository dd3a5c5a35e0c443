/*
 * Event carrying the id of an RS-485 device model together with the object and field that refer to
 * it. The constructor checks the field handle, then the id, then the target, and it throws
 * ArgumentNullException for a default, empty or null value.
 */
using System;
using Jalmenex.General;
using Jalmenex.ExternalInterfaces;

namespace Jalmenex.InterfaceRs485.Models
{
    public sealed class ReferenceToRs485DeviceDiscoveredEvent : DomainEvent
    {
        public Guid DeviceModelUId { get; }
        public object Target { get; }
        public RuntimeFieldHandle FieldHandle { get; }

        public ReferenceToRs485DeviceDiscoveredEvent(
            Guid deviceModelUId, object target, RuntimeFieldHandle fieldHandle)
        {
            if (fieldHandle == default(RuntimeFieldHandle))
                throw new ArgumentNullException(nameof(fieldHandle));
            if (deviceModelUId == default(Guid))
                throw new ArgumentNullException(nameof(deviceModelUId));
            DeviceModelUId = deviceModelUId;
            Target = target ?? throw new ArgumentNullException(nameof(target));
            FieldHandle = fieldHandle;
        }
    }
}
