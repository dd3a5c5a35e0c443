using System;
using Jalmenex.DeviceModules.Factories;
using Jalmenex.DeviceModules.Properties;

namespace Jalmenex.DeviceModules.Models {
    /// <summary>
    /// Модуль дискретного ввода и вывода типа М24D16.
    /// </summary>
    [Serializable]
    public sealed class M24D16Model : DeviceModuleModel {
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
        
        #region Поля
        /// <summary>
        /// Время фильтра входов.
        /// </summary>
        private readonly int[] _filterTimes;
        #endregion

        #region Свойства

        #region FilterTimes

        /// <summary>
        /// Получает время фильтра входов.
        /// </summary>
        /// <returns>Время фильтра входов.</returns>
        public int[] FilterTimes {
            // Returns the model's own array, so the presenter writes entries in place. The field
            // is readonly, which means the array itself is never replaced and always keeps
            // DiscreteInputCount entries.
            get {
                return _filterTimes;
            }
        }
        #endregion

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="slotNumber">Слот-позиция модуля на сервере ввода/вывода.</param>
        public M24D16Model(uint slotNumber)
            : base(slotNumber) {
            // задаем внутреннее имя устройства
            _moduleName = Resources.TypeNameM24D16;
            // задаем наименование устройства
            _description = Resources.DeviceModuleDescription;
            // Holds one filter time per discrete input: 8 entries, all 0 until set. As a field of
            // a [Serializable] type, it is serialized with the model.
            _filterTimes = new int[DiscreteInputCount];
            // The factory is given this model so the presenters it builds work on the same
            // instance.
            _nodeContainerFactory = new M24D16PresenterFactory(this);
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
            // This count sizes _filterTimes, so changing it changes how many filter times exist.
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
            // The module has eight discrete outputs.
            get { return _discreteOutputCount; }
        }
        #endregion

        #endregion
    }
}
