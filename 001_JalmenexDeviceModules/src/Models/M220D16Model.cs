using Jalmenex.DeviceModules.Factories;
using Jalmenex.DeviceModules.Properties;
using System;

namespace Jalmenex.DeviceModules.Models {
    /// <summary>
    /// Модуль дискретного ввода и вывода типа М220-16Р.
    /// </summary>
    [Serializable]
    public sealed class M220D16Model : DeviceModuleModel {
        #region Константы

        /// <summary>
        /// Количество каналов аналогового ввода.
        /// </summary>
        private const int _analogInputCount = 0;

        /// <summary>
        /// Количество каналов дискретного ввода.
        /// </summary>
        private const int _discreteInputCount = 8;

        /// <summary>
        /// Количество каналов аналогового вывода.
        /// </summary>
        private const int _analogOutputCount = 0;

        /// <summary>
        /// Количество каналов дискретного вывода.
        /// </summary>
        private const int _discreteOutputCount = 8;
        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="slotNumber">Слот-позиция модуля на сервере ввода/вывода.</param>
        public M220D16Model(uint slotNumber)
            : base(slotNumber) {
            // задаем внутреннее имя устройства
            _moduleName = Resources.TypeNameM220D16;
            // задаем наименование устройства
            _description = Resources.DeviceModuleDescription;
            // Unlike M24D16Model, this model keeps no per-input filter times. Only the name,
            // description and factory are set.
            _nodeContainerFactory = new M220D16PresenterFactory(this);
        }
        #endregion

        #region Свойства

        #region AnalogInputCount

        /// <summary>
        /// Получает количество каналов аналогового ввода.
        /// </summary>
        /// <returns>Количество каналов аналогового ввода.</returns>
        public override int AnalogInputCount {
            // The module has no analog inputs.
            get { return _analogInputCount; }
        }
        #endregion

        #region DiscreteInputCount

        /// <summary>
        /// Получает количество каналов дискретного ввода.
        /// </summary>
        /// <returns>Количество каналов дискретного ввода.</returns>
        public override int DiscreteInputCount {
            // The module has eight discrete inputs, the same count as M24D16Model.
            get { return _discreteInputCount; }
        }
        #endregion

        #region AnalogOutputCount

        /// <summary>
        /// Получает количество каналов аналогового вывода.
        /// </summary>
        /// <returns>Количество каналов аналогового вывода.</returns>
        public override int AnalogOutputCount {
            // The module has no analog outputs.
            get { return _analogOutputCount; }
        }
        #endregion

        #region DiscreteOutputCount

        /// <summary>
        /// Получает количество каналов дискретного вывода.
        /// </summary>
        /// <returns>Количество каналов дискретного вывода.</returns>
        public override int DiscreteOutputCount {
            // The module has eight discrete outputs, the same count as M24D16Model.
            get { return _discreteOutputCount; }
        }
        #endregion
        #endregion
    }
}
