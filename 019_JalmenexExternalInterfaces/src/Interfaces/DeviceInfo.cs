using System;

namespace Jalmenex.ExternalInterfaces.BoundaryObjects {
    /// <summary>
    /// Where a model is created: the slot of the module or interface.
    /// </summary>
    public class DeviceInfo {
        public int SlotNumber { get; }

        public DeviceInfo(int slotNumber) {
            SlotNumber = slotNumber;
        }
    }

    /// <summary>
    /// A model created for one device instance of the project.
    /// </summary>
    public class DeviceInstanceInfo : DeviceInfo {
        public Guid DeviceUniqueId { get; }

        public DeviceInstanceInfo(int slotNumber, Guid deviceUniqueId) : base(slotNumber) {
            DeviceUniqueId = deviceUniqueId;
        }
    }
}
