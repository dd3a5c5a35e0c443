/*
 * Holds the Series 200 device-family settings used in XML serialization: functional block counts,
 * module descriptions, and a list of Rs485 and Lora interface descriptions. Setting FbNumbers also
 * fills a private FB-to-count lookup, which GetNumber reads. Whether a visualization module exists
 * is worked out once, lazily, from CreatePrototypeContainers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    /// Класс описывающий систему серии 200 
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(FunctionalBlockDescriptor))]
    public sealed class Series200System : DeviceFamily
    {
        private FunctionalBlockDescriptor[] fbNumbers;
        /// <summary>
        /// Кол-во COLLECT/SELECT-функциональных блоков
        /// </summary>
        public FunctionalBlockDescriptor[] FbNumbers
        {
            get => fbNumbers;
            set
            {
                fbNumbers = value;

                // The lookup is rebuilt from scratch on every assignment; when two entries share
                // an FB, the later entry's Number wins.
                collectionNumbers.Clear();

                foreach (var item in value)
                {
                    collectionNumbers[item.FB] = item.Number;
                }
            }
        }

        /// <summary>
        /// Модули
        /// </summary>
        private List<DeviceModuleDescription> _deviceModules;

        public List<DeviceModuleDescription> DeviceModules
        {
            // The list is created on first read, and again after null is assigned, so callers
            // never get null.
            get => _deviceModules ?? (_deviceModules = new List<DeviceModuleDescription>());
            set => _deviceModules = value;
        }

        /// <summary>
        /// Интерфейсы
        /// </summary>
        [XmlArray]
        [XmlArrayItem(typeof(Rs485InterfaceDescription))]
        [XmlArrayItem(typeof(LoraInterfaceDescription))]
        public List<BaseInterfaceDescription> DeviceInterfaces { get; set; } = new List<BaseInterfaceDescription>();

        private readonly Dictionary<FB, int> collectionNumbers;

        /// <summary>
        /// Evaluated on the first HasVisualizationModule call, then cached for the life of the
        /// object.
        /// </summary>
        private readonly Lazy<bool> _hasVisualizationModule;

        public Series200System()
        {
            // This runs before any property setter, so the FbNumbers setter always finds the
            // lookup created.
            collectionNumbers = new Dictionary<FB, int>();
            _hasVisualizationModule = new Lazy<bool>(() => CreatePrototypeContainers()
                                                           .OfType<BaseVisualContainer>()
                                                           .Any());
        }

        /// <summary>
        /// Проверяет возможно ли извлечение модулей из конфигурации
        /// </summary>
        public override bool IsSupportedModules => true;

        /// <summary>
        /// Проверяет возможность обращения к переменным в виде имени устройства.имя блока расширения.имя переменной
        /// </summary>
        /// <returns>True - возможно</returns>
        public override bool CanAccessToVariable => true;

        /// <summary>
        /// Получает кол-во указанных функциональных блоков из коллекции
        /// </summary>
        internal override int GetNumber(FB fb)
        {
            if (!collectionNumbers.TryGetValue(fb, out int result))
            {
                // Also reached when FbNumbers was never set, since the lookup then stays empty.
                throw new ProgrammableRelayException(
                    string.Format(Resources.String20, fb));
            }

            return result;
        }

        public override bool HasVisualizationModule()
        {
            return _hasVisualizationModule.Value;
        }

        public override void Validate()
        {
        }
    }
}
