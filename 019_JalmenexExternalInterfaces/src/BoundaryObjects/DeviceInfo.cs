using System;

namespace Jalmenex.ExternalInterfaces.BoundaryObjects
{
    /// <summary>
    /// Место модели в проекте, которое хост передаёт фабрике модели (IModelFactory.CreateModel).
    /// </summary>
    public class DeviceInfo
    {
        public DeviceInfo(int slotNumber)
        {
            SlotNumber = slotNumber;
        }

        /// <summary>
        /// Номер слота модуля.
        /// </summary>
        public int SlotNumber { get; }
    }

    /// <summary>
    /// Экземпляр прибора в проекте, для модулей, которые хранят данные прибора по его идентификатору.
    /// </summary>
    public sealed class DeviceInstanceInfo : DeviceInfo
    {
        public DeviceInstanceInfo(int slotNumber, Guid deviceUniqueId)
            : base(slotNumber)
        {
            DeviceUniqueId = deviceUniqueId;
        }

        public Guid DeviceUniqueId { get; }
    }
}
