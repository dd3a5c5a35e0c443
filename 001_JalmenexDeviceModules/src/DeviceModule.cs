/*
 * Builds and hands out the node modules for a device host. Initialize requires an
 * IDeviceModuleHost, then fills a new list with an M220D16 and an M24D16 module, each initialized
 * with that same host. GetDeviceModules returns that list, so Initialize must run first.
 */
#region

using System;
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces.Interfaces;

#endregion

namespace Jalmenex.DeviceModules
{
    /// <summary>
    /// Модуль узлов.
    /// </summary>
    [Serializable]
    public class DeviceModule : IDeviceModules
    {
        #region Поля

        /// <summary>
        /// Рабочее место модуля.
        /// </summary>
        [NonSerialized]
        private IDeviceModuleHost _host;

        /// <summary>
        /// Список модулей.
        /// </summary>
        private List<IModule> _deviceModules;

        #endregion

        #region Методы

        /// <summary>
        /// Инициализация модуля.
        /// </summary>
        /// <param name="host">Рабочее место модуля.</param>
        public void Initialize(IModuleHost host)
        {
            // The "as" cast yields null for a host of another type, so the check below raises
            // NotSupportedException instead of an InvalidCastException.
            _host = host as IDeviceModuleHost;

            if (_host == null)
            {
                throw new NotSupportedException("Хост должен реализовывать интерфейс IDeviceModuleHost.");
            }

            // Each call builds a new list, so a repeated Initialize replaces the earlier modules
            // rather than adding duplicates.
            _deviceModules = new List<IModule>();
            
            IModule deviceModule1 = new M220D16Module();
            deviceModule1.Initialize(_host);
            _deviceModules.Add(deviceModule1);
            IModule deviceModule2 = new M24D16Module();
            deviceModule2.Initialize(_host);
            _deviceModules.Add(deviceModule2);
        }

        /// <summary>
        /// Получить массив модулей.
        /// </summary>
        /// <returns>Массив модулей.</returns>
        public IEnumerable<IModule> GetDeviceModules()
        {
            // Returns the list itself, not a copy; before Initialize this is null.
            return _deviceModules;
        }

        #endregion
    }
}
