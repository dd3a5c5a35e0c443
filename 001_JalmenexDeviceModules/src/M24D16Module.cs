using System;
using System.Drawing;
using Jalmenex.DeviceModules.Models;
using Jalmenex.DeviceModules.Presenters;
using Jalmenex.DeviceModules.Properties;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.BoundaryObjects;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.DeviceModules
{
    /// <summary>
    /// Plug-in entry point for the 24D16 module. Through Equals(int) the host can match this module
    /// against a hardware controller id.
    /// </summary>
    internal sealed class M24D16Module: IModule, IModelFactory, IEquatable<int>
    {
        #region Константы

        /// <summary>
        /// Идентификатор аппаратного контроллера модуля.
        /// </summary>
        private const int HardwareId = 100500;

        #endregion

        #region Поля

        /// <summary>
        /// Хост модуля устройства.
        /// </summary>
        private IDeviceModuleHost _host;
        
        #endregion

        #region Методы

        /// <summary>
        /// Выполняет инициализацию инфраструктуры модуля.
        /// </summary>
        /// <param name="host">Экземпляр, представляющий хост-программу.</param>
        public void Initialize(IModuleHost host) {
            // Throws InvalidCastException if the host is not an IDeviceModuleHost. Initialize must
            // run before CreateNodeContainer, because _host stays null until then.
            _host = (IDeviceModuleHost) host;
        }

        /// <summary>
        /// Создает контейнер-нод, связанных с определенной <see cref="IModelInfo"/>, которая описывает состояние и поведение модуля.
        /// </summary>
        /// <param name="model">Экземпляр <see cref="IModelInfo"/>, связанной с контейнером-нод.</param>
        /// <returns>Экземпляр <see cref="INodeContainer"/>.</returns>
        public INodeContainer CreateNodeContainer(IModelInfo model) {
            // The model is registered with the host before the presenter is built. The model must
            // be a DeviceModuleModel or the cast throws.
            _host.AddDeviceModule(model);
            return new M24D16Presenter((DeviceModuleModel) model, _host);
        }

        /// <summary>
        /// Возвращает внутреннее имя типа модуля.
        /// </summary>
        /// <returns>Внутреннее имя типа.</returns>
        public string GetTypeName() {
            return Resources.TypeNameM24D16;
        }
        
        /// <summary>
        /// Возвращает иконку модуля устройства.
        /// </summary>
        /// <returns>Экземпляр <see cref="Image"/>, представляющий иконку модуля.</returns>
        public Image GetIcon() {
            // This module has no icon, so callers get null.
            return null;
        }

        /// <summary>
        /// Создает экземпляр <see cref="IModelInfo"/>.
        /// </summary>
        /// <param name="slotNumber">Позиция модуля на сервере ввода/вывод.</param>
        /// <returns>Экземпляр <see cref="IModelInfo"/>.</returns>
        public IModelInfo CreateModel(int slotNumber) {
            // A negative slot number wraps to a large uint unless overflow checking is on. For
            // example, -1 becomes 4294967295.
            return new M24D16Model((uint) slotNumber);
        }

        IModelInfo IModelFactory.CreateModel(DeviceInfo deviceInfo) {
            return CreateModel(deviceInfo.SlotNumber);
        }

        #endregion

        #region IEquatable<int>

        /// <summary>
        /// Реализация интерфейса <see cref="IEquatable{T}"/>.
        /// </summary>
        /// <param name="other">Объект, с которым осуществляется сравнение текущего объекта.</param>
        /// <returns>Значение <b>true</b>, если текущий объект равен параметру <paramref name="other"/>; в противном случае — значение <b>false</b>.</returns>
        public bool Equals(int other) {
            // Only HardwareId matches, and every other id gives false.
            return (other == HardwareId);
        }
        #endregion
    }
}
