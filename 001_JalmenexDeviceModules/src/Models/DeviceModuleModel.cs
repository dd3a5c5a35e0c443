using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.DeviceModules.Models {
    /// <summary>
    /// Модель модуля расширения, установленного в слот.
    /// </summary>
    [Serializable]
    public abstract class DeviceModuleModel : IModelInfo {
        #region Поля

        /// <summary>
        /// Внутреннее имя модуля.
        /// </summary>
        protected string _moduleName;

        /// <summary>
        /// Наименование модуля.
        /// </summary>
        protected string _description;

        /// <summary>
        /// Фабрика контейнера узла модели.
        /// </summary>
        protected INodeContainerFactory _nodeContainerFactory;

        /// <summary>
        /// Слот-позиция модуля на сервере ввода/вывода.
        /// </summary>
        private readonly uint _slotNumber;

        private bool _isModified;

        [NonSerialized]
        private ValidatorChainProxy _validatorChainProxy;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="slotNumber">Слот-позиция модуля на сервере ввода/вывода.</param>
        protected DeviceModuleModel(uint slotNumber) {
            _slotNumber = slotNumber;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Имя модуля, которое задаёт пользователь.
        /// </summary>
        public string ModuleName {
            get { return _moduleName; }
            set {
                if (_moduleName != value)
                    _isModified = true;
                _moduleName = value;
            }
        }

        /// <summary>
        /// Наименование модуля.
        /// </summary>
        public string Description {
            get { return _description; }
        }

        /// <summary>
        /// Слот-позиция модуля на сервере ввода/вывода.
        /// </summary>
        public uint SlotNumber {
            get { return _slotNumber; }
        }

        public abstract int AnalogInputCount { get; }

        public abstract int DiscreteInputCount { get; }

        public abstract int AnalogOutputCount { get; }

        public abstract int DiscreteOutputCount { get; }

        /// <summary>
        /// Цепочки проверки значений модуля.
        /// </summary>
        public ValidatorChainProxy ValidatorChainProxy {
            get { return _validatorChainProxy ?? (_validatorChainProxy = new ValidatorChainProxy()); }
        }

        #endregion

        #region IModelInfo

        public bool IsModified {
            get { return _isModified; }
            set { _isModified = value; }
        }

        public IModelInfo ParentModelInfo {
            get { return null; }
        }

        public INodeContainer CreateNodeContainer(IModuleHost host) {
            return _nodeContainerFactory.CreateNodeContainer(this, host);
        }

        public IList<IModelInfo> GetModelChildren() {
            return new List<IModelInfo>();
        }

        public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory) {
            return Enumerable.Empty<IParameter>();
        }

        #endregion
    }
}
