#region

using System;
using System.Drawing;
using Jalmenex.DeviceModules.Models;
using Jalmenex.DeviceModules.Presenters;
using Jalmenex.DeviceModules.Properties;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.BoundaryObjects;
using Jalmenex.ExternalInterfaces.Interfaces;

#endregion

namespace Jalmenex.DeviceModules
{
    /// <summary>
    /// Модуль узла M220.
    /// </summary>
    internal sealed class M220D16Module : IModule, IModelFactory, IEquatable<int>
    {
        #region Поля

        /// <summary>
        /// Decimal-код модуля.
        /// </summary>
        private const int HardwareId = 100501;

        /// <summary>
        /// Рабочее место модуля устройства.
        /// </summary>
        private IDeviceModuleHost _moduleHost;

        #endregion

        #region Методы

        #region IModule

        /// <summary>
        /// Инициализация модуля.
        /// </summary>
        /// <param name="host">Рабочее место модуля.</param>
        public void Initialize(IModuleHost host)
        {
            // The direct cast throws InvalidCastException if the host does not implement
            // IDeviceModuleHost; DeviceModule checks this before calling, so reaching here with
            // another host type is a precondition breach.
            _moduleHost = (IDeviceModuleHost)host;
        }

        /// <summary>
        /// Создать контейнер узла.
        /// </summary>
        /// <param name="model">Модель узла.</param>
        /// <returns>Контейнер узла.</returns>
        public INodeContainer CreateNodeContainer(IModelInfo model)
        {
            // The model is registered with the host before the presenter is built, so the host
            // already knows the module when the presenter starts using it.
            _moduleHost.AddDeviceModule(model);
            // The model must be a DeviceModuleModel, as produced by CreateModel; any other
            // IModelInfo makes this cast throw.
            return new M220D16Presenter((DeviceModuleModel)model, _moduleHost);
        }

        /// <summary>
        /// Вернуть тип узла.
        /// </summary>
        /// <returns>Тип узла.</returns>
        public string GetTypeName()
        {
            return Resources.TypeNameM220D16;
        }

        /// <summary>
        /// Вернуть иконку модуля.
        /// </summary>
        /// <returns>Иконка модуля.</returns>
        public Image GetIcon()
        {
            // No icon is supplied, so callers must handle a null image.
            return null;
        }

        #endregion

        /// <summary>
        /// Создать модель.
        /// </summary>
        /// <param name="slotNumber">Номер слота.</param>
        /// <returns>Созданная модель.</returns>
        public IModelInfo CreateModel(int slotNumber)
        {
            // A negative slot number wraps to a large unsigned value instead of failing, for
            // example -1 becomes 4294967295.
            return new M220D16Model((uint)slotNumber);
        }

        IModelInfo IModelFactory.CreateModel(DeviceInfo deviceInfo) {
            return CreateModel(deviceInfo.SlotNumber);
        }

        #region IEquatable<int>

        /// <summary>
        /// Указывает, равен ли текущий объект другому объекту того же типа.
        /// </summary>
        /// <returns>
        /// Значение true, если текущий объект равен параметру other; в противном случае — значение false.
        /// </returns>
        /// <param name="other">Объект, который требуется сравнить с данным объектом.</param>
        public bool Equals(int other)
        {
            // Matches by hardware code only, so the host can find this type from a code read off
            // the device; every other value gives false.
            return other == HardwareId;
        }

        #endregion

        #endregion
    }
}
