using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalmenex.ProgrammableRelay.Containers;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Описатель параметров системы
    /// </summary>
    [System.Serializable]
    [XmlInclude(typeof(SymbolsDisplay))]
    [XmlInclude(typeof(GraphicsDisplay))]
    public abstract class DeviceFamily
    {
        protected DeviceFamily()
        {
            _containerDescriptions = new List<ContainerDescription>();
        }

        /// <summary>
        /// Унифицированный дескриптор для контейнеров
        /// </summary>
        public List<ContainerDescription> ContainerDescriptions
        {
            // The setter accepts null, after which CreatePrototypeContainers would throw.
            get => _containerDescriptions;
            set => _containerDescriptions = value;
        }

        /// <summary>
        /// Наименование ресурса с файлом описания визуальных объектов
        /// </summary>
        public string ResourceVisualObjects
        {
            get => _resourceVisualObjects;
            set => _resourceVisualObjects = value;
        }

        /// <summary>
        /// Наименование ресурса с файлом описания кнопок
        /// </summary>
        public string ResourceButtonEvents
        {
            get => _resourceButtonEvents;
            set => _resourceButtonEvents = value;
        }

        /// <summary>
        /// Экранные формы
        /// </summary>
        public List<DeviceScreenDescription> DeviceScreens
        {
            // Created lazily so that deserialisation leaving this empty still yields a list.
            get { return _deviceScreens ?? (_deviceScreens = new List<DeviceScreenDescription>()); }
            set => _deviceScreens = value;
        }

        /// <summary>
        /// Дисплей
        /// </summary>
        public BaseDisplayDescriptor Display
        {
            get => _display;
            set => _display = value;
        }

        /// <summary>
        /// Версия контейнера, поддерживаемая устройством
        /// </summary>
        public int VersionContainers { get; set; }

        /// <summary>
        /// Максимальный размер памяти
        /// </summary>
        public int MaxRamSize { get; set; }

        /// <summary>
        /// Адрес памяти
        /// </summary>
        public int AddressRam { get; set; }
        
        /// <summary>
        /// Наименование файла с описанием модуля
        /// </summary>
        public string STModuleFileName { get; set; }

        private BaseDisplayDescriptor _display;
        private List<DeviceScreenDescription> _deviceScreens;
        private List<ContainerDescription> _containerDescriptions;
        private string _resourceVisualObjects;
        private string _resourceButtonEvents;

        internal abstract int GetNumber(FB fb);

        public abstract bool IsSupportedModules { get; }

        /// <summary>
        /// Указывает, что устройство поддерживает доступ к переменным
        /// </summary>
        [XmlIgnore]
        public abstract bool CanAccessToVariable { get; }

        /// <summary>
        /// Создать экземпляр прототипа контейнеров системы
        /// </summary>
        public IEnumerable<BaseContainer> CreatePrototypeContainers()
        {
            // Descriptions without a container type are skipped; an unknown type name throws
            // because GetType is called with throwOnError set.
            return _containerDescriptions
                .Where(item => !string.IsNullOrEmpty(item.TypeContainer))
                .Select(description =>
                {
                    // The type needs a public parameterless constructor and must derive from
                    // BaseContainer, or the cast throws.
                    var container =
                        (BaseContainer) System.Activator.CreateInstance(
                            System.Type.GetType(description.TypeContainer, true));

                    // The query is lazy, so containers are created again each time the result is
                    // enumerated.
                    container.Id = description.Id;
                    container.Setups = description.Setups;

                    return container;
                });
        }

        /// <summary>
        /// Проверка корректности описания системы
        /// </summary>
        public virtual void Validate()
        {
        }

        /// <summary>
        /// Возвращает флаг наличия у системы модуля визуализации.
        /// </summary>
        /// <returns>true - модуль визуализации поддерживается; false - визуализация отсутствует</returns>
        public virtual bool HasVisualizationModule()
        {
            return false;
        }
    }
}
