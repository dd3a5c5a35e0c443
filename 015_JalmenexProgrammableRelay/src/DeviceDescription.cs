/*
 * Holds one device's capabilities, I/O descriptions, memory architecture and device family, and
 * builds them from XML. LoadDescription is the entry point: it deserializes the object, copies the
 * code page to the family's display, numbers the input and output variables, and then validates
 * the family. Getters for the I/O lists, MasterModbus and DeviceFamily create empty defaults on
 * first read, so callers never see null there. Equality uses only the two loader versions and the
 * device name. DeepClone makes an independent copy through a full XML round trip, while Clone and
 * ChangeLoaderDeviceVersion make shallow copies that share reference members with the original.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Serialization;
using Jalmenex.General;
using Jalmenex.General.Extensions;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.ProgrammableRelay.Exceptions;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay
{
	/// <summary>
	/// Класс, описывающий устройтсво
	/// </summary>
	[Serializable]
    public class DeviceDescription  : IEquatable<DeviceDescription>
    {
        /// <summary>
        /// Линейка устройства
        /// </summary>
        public string DeviceLine
        {
            get { return _deviceLine; }
            set { _deviceLine = value; }
        }
        /// <summary>
        /// Тип источника питания
        /// </summary>
        public ushort PowerSupply
        {
            get { return _powerSupply; }
            set { _powerSupply = value; }
        }

        /// <summary>
        /// Признак поддержки протокола идентификации SCP
        /// </summary>
        public bool IsScpProtocolSupported { get; set; }

        #region "os xml"
        /// <summary>
        /// Описание протокола для отображения отладочной информации
        /// </summary>
        public OnlineDebugProtocolDescription OnlineDebugProtocolDescription
        {
            get { return _onlineDebugDescription; }
            set { _onlineDebugDescription = value; }
        }
        /// <summary>
        /// Набор кодов страниц для отображения дисплея
        /// </summary>
        public int CodePage
        {
            // A zero backing value means the code page was never set, so it reads as 1251. Setting
            // 0 explicitly gives the same result.
            get { return _codePage == 0 ? 1251 : _codePage; }
            set { _codePage = value; }
        }
        public bool HasExtendedDevParameter
        {
            get { return _hasExtendedDevParameter; }
            set { _hasExtendedDevParameter = value; }
        }
        /// <summary>
        /// Признак работы команды смены ключа
        /// </summary>
        public bool CanSetKey
        {
            get { return _canSetKey; }
            set { _canSetKey = value; }
        }
        /// <summary>
        /// Название группы
        /// </summary>
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        /// <summary>
        /// Веб-страница с документацией об устройстве
        /// </summary>
        public string HomePage
        {
            get { return _homePage; }
            set { _homePage = value; }
        }
        /// <summary>
        /// Список сервисных переменных
        /// </summary>
        public string[] ServiceVariables
        {
            get { return _serviceVariables; }
            set { _serviceVariables = value; }
        }
        /// <summary>
        /// Имя фабрики создания описателей входов-выходов
        /// </summary>
        public string DeviceInputOutputFactory
        {
            get { return _deviceInputOutputFactory; }
            set { _deviceInputOutputFactory = value; }
        }

        /// <summary>
        /// Описание входов
        /// </summary>
        public List<InOutDescription> InputDescriptions
        {
            // The list is created on first read, so this getter never returns null. If null is
            // assigned, the next read replaces it with a new empty list, and anything added to a
            // list fetched earlier is lost.
            get { return _inputDescriptions ?? (_inputDescriptions = new List<InOutDescription>()); }
            set { _inputDescriptions = value; }
        }

        /// <summary>
        /// Описание выходов
        /// </summary>
        public List<InOutDescription> OutputDescriptions
        {
            // Uses the same lazy creation as InputDescriptions, so output counting and index
            // assignment work on an empty list rather than on null.
            get { return _outputDescriptions ?? (_outputDescriptions = new List<InOutDescription>()); }
            set { _outputDescriptions = value; }
        }
        /// <summary>
        /// Настройки мастера Modbus
        /// </summary>
        public MasterModbus MasterModbus
        {
            // A description loaded from XML without Modbus master settings gets a default
            // MasterModbus the first time this is read.
            get { return _masterModbus ?? (_masterModbus = new MasterModbus()); }
            set { _masterModbus = value; }
        }

        /// <summary>
        /// Стратегия перезагрузки устройства
        /// </summary>
        public string RebootDeviceStrategy
        {
            get { return _rebootDeviceStrategy; }
            set { _rebootDeviceStrategy = value; }
        }
        /// <summary>
        /// Стратегия корректировки часов
        /// </summary>
        public string ClockCorrectionStrategy
        {
            get { return _clockCorrectionStrategy; }
            set { _clockCorrectionStrategy = value; }
        }

        /// <summary>
        /// Признак поддержки строковых переменных
        /// </summary>
        public bool CanString { get { return canString; } set { canString = value; } }
        /// <summary>
        /// Семейство устройств
        /// </summary>
        public DeviceFamily DeviceFamily { get { return _deviceFamily ?? (_deviceFamily = new DefaultSystem()); } set { _deviceFamily = value; } }
        /// <summary>
        /// Признак поддержки фильтрации входов
        /// </summary>
        public bool CanFilterInput { 
            get { return canFilterInput; }
            set { canFilterInput = value; } }
        /// <summary>
        /// Тип калибровки
        /// </summary>
        public TypeCalibration TypeCalibration { get { return typeCalibration; } set { typeCalibration = value; } }
        /// <summary>
        /// Признак поддержки чисел с плавающей точкой
        /// </summary>
        public bool CanFloat { get { return canFloat; } set { canFloat = value; } }
        /// <summary>
        /// Количество модулей расширения
        /// </summary>
        public int ModulesCount { get { return modulesCount; } set { modulesCount = value; } }
        /// <summary>
        /// Признак поддержки установки времени
        /// </summary>
        public bool CanSetTime { get { return enabledSetTime; } set { enabledSetTime = value; } }
        /// <summary>
        /// Имя устройства
        /// </summary>
        public string Dev
        {
            get { return dev; }
            set
            {
                // The name can be written only once. After it holds a non-empty value, any further
                // assignment throws InvalidOperationException. For example, setting "A" and then
                // "B" throws on "B". Assigning null or "" while it is still empty is accepted and
                // leaves it writable.
                if (!string.IsNullOrEmpty(dev)) throw new InvalidOperationException();
                dev = value;
            }
        }
        /// <summary>
        /// Архитектура
        /// </summary>
        public Architecture Architecture
        {
            get { return architecture; }
            // Rejects null so that code reading Architecture, such as ExistTypeStorage, never
            // dereferences null. The field starts as a new Architecture instance.
            set { architecture = value ?? throw new ArgumentNullException("Architecture"); }
        }
        /// <summary>
        /// Картинка для отображения устройства
        /// </summary>
        public string Image { get { return image; } set { image = value; } }
        /// <summary>
        /// Идентификатор устройства
        /// </summary>
        public uint Id { get { return id; } set { id = value; } }
        /// <summary>
        /// Имя устройтва
        /// </summary>
        public string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Описание устройства
        /// </summary>
        public string Description { get { return description; } set { description = value; } }
        /// <summary>
        /// Идентификатор устройства прошивки
        /// </summary>
        public ushort LoaderDeviceVersion { get { return loaderDeviceVersion; } set { loaderDeviceVersion = value; } }
        /// <summary>
        /// Идентификатор версии загрузчика
        /// </summary>
        public ushort LoaderVersion { get { return loaderVersion; } set { loaderVersion = value; } }
        /// <summary>
        /// Стартовый адрес памяти программ
        /// </summary>
        public int StartingAddress { get { return startingAddress; } set { startingAddress = value; } }
        /// <summary>
        /// Количество блоков в одном фрейме
        /// </summary>
        public int FrameBlocks { get { return frameBlocks; } set { frameBlocks = value; } }

        /// <summary>
        /// Количество слотов
        /// </summary>
        public int SlotCount { get { return slotcount; } set { slotcount = value; } }

        /// <summary>
        /// Количество слотов для модулей расширения
        /// </summary>
        public uint ExtensionSlotCount
        {
            get { return _extensionSlotCount; }
            set { _extensionSlotCount = value; }
        }

        public bool StSupported { get; set; }
        #endregion
        /// <summary>
        /// Загрузка из XMl
        /// </summary>
        /// <param name="stream">поток данных XML</param>
        /// <param name="descriptionDeserializer">класс, осуществляющий работу с XML</param>
        /// <returns>описание устройства</returns>
        public static DeviceDescription LoadDescription(Stream stream, XmlSerializer descriptionDeserializer)
        {
            // Only the stream is checked here. Errors thrown by Deserialize itself, such as
            // malformed XML, propagate unwrapped; only Validate failures are wrapped further down.
            if (stream == null)
                throw new ArgumentNullException("stream");
            var deviceDescription = (DeviceDescription)descriptionDeserializer.Deserialize(stream);

            // The DeviceFamily getter supplies a DefaultSystem when the XML has none, so this
            // access does not fail. The display then receives CodePage after its zero-to-1251
            // default has been applied.
            var display = deviceDescription.DeviceFamily.Display;
            if (display != null)
                display.CodePage = deviceDescription.CodePage;
            // Indexes are assigned before validation. If some variables carry an index and others
            // do not, a bare DeviceDescriptionException is thrown here and does not pass through
            // the catch below.
            deviceDescription.AssignInputVariableIndexes();
            deviceDescription.AssignOutputVariableIndexes();
            try
            {
                deviceDescription.DeviceFamily.Validate();
            }
            catch (Exception e)
            {
                // The message is the formatted TargetNotLoaded resource with the device name,
                // followed by a newline and the validation message. The original exception is kept
                // as the inner exception.
                throw new DeviceDescriptionException(string.Format(Resources.TargetNotLoaded, deviceDescription.Name) + Environment.NewLine + e.Message, e);
            }
            return deviceDescription;
        }

        /// <summary>
        /// Получить количество аналоговых входов
        /// </summary>
        /// <returns>количество аналоговых входов</returns>
        public int GetAnalogInputCount()
        {
            // An input counts as analog exactly when its real variable type is Float.
            return InputDescriptions.Count(item => item.RealVariableType == VariableType.Float);
        }

        /// <summary>
        /// Получить количество аналоговых выходов
        /// </summary>
        /// <returns>количество аналоговых выходов</returns>
        public int GetAnalogOutputCount()
        {
            return OutputDescriptions.Count(item => item.RealVariableType == VariableType.Float);
        }

        /// <summary>
        /// Получить количество дискретных входов
        /// </summary>
        /// <returns>количество дискретных входов</returns>
        public int GetDiscreteInputCount()
        {
            // Discrete means Boolean, as decided by DiscreteInputOutputVariableSpecification.
            // Variables that are neither Float nor Boolean are counted by neither the analog nor
            // the discrete methods.
            var specification = new DiscreteInputOutputVariableSpecification();
            return InputDescriptions.Count(specification.IsSatisfied);
        }

        /// <summary>
        /// Получить количество дискретных выходов
        /// </summary>
        /// <returns>количество дискретных выходов</returns>
        public int GetDiscreteOutputCount()
        {
            var specification = new DiscreteInputOutputVariableSpecification();
            return OutputDescriptions.Count(specification.IsSatisfied);
        }

        /// <summary>
        /// Writes the whole object with whichever serializer the caller supplies. DeepClone passes
        /// the one from DeviceDescriptionSerializer so that polymorphic members are written under
        /// their mapped element names.
        /// </summary>
        internal void SaveDescription(Stream stream, XmlSerializer serializer)
        {
            serializer.Serialize(stream, this);
        }

        /// <summary>
        /// Проверка наличия типа памяти
        /// </summary>
        /// <param name="description">описание устройства</param>
        /// <param name="type">Тип области памяти</param>
        /// <returns>признак</returns>
        public static bool ExistTypeStorage( DeviceDescription description, StorageType type)
        {
            // Returns true when at least one storage area in the architecture has the requested
            // type, and false when the storage list is empty.
            return description.Architecture.StorageDescriptions.Exists(item => item.StorageType == type);
        }

        /// <summary>
        /// Создать глубокую копию объекта
        /// </summary>
        /// <returns></returns>
        public DeviceDescription DeepClone()
        {
            // The copy carries only what the XML serializer writes and reads back. Because it goes
            // through LoadDescription, the copy is revalidated and can throw
            // DeviceDescriptionException just like a fresh load.
            var serializer = DeviceDescriptionSerializer.CreateInstance();
            using (var memory = new MemoryStream())
            {
                SaveDescription(memory, serializer);

                // Writing leaves the stream positioned at its end, so it must be rewound or
                // deserialization would find no content.
                memory.Position = 0;

                return LoadDescription(memory, serializer);
            }
        }
        /// <summary>
        /// Клонирование объекта
        /// </summary>
        /// <returns></returns>
        public DeviceDescription Clone()
        {
            // MemberwiseClone copies field values only. The I/O lists, Architecture, DeviceFamily
            // and listElements are the same objects in both instances, so mutating them through
            // the clone also changes the original.
            return (DeviceDescription)this.MemberwiseClone();
        }

        /// <summary>
        /// Описания сервисных переменных
        /// </summary>
        /// <param name="sourceData">источника данных</param>
        /// <returns>коллекция описаний сервисных переменных</returns>
        public IEnumerable<VariableDescription> GetServiceVariableDescriptions(ISourceData sourceData)
        {
            // This is an iterator, so ServiceVariables is read only when enumeration starts, and
            // resources are fetched one entry at a time as the caller pulls results.
            var array = ServiceVariables;
            if (array == null)
                yield break;

            foreach (var item in array)
            {
                // The result of SubString for the current UI culture is used as a resource name. A
                // null or empty result ends the whole enumeration, so any entries after it are
                // never read.
                var localized = item.SubString(Thread.CurrentThread.CurrentUICulture);
                if (string.IsNullOrEmpty(localized))
                    yield break;

                // A new serializer is built for each entry. ObjectConstructorDescriptor is
                // registered as an extra type so that it can appear inside the variable list.
                var ser = new XmlSerializer(typeof(List<VariableDescription>), new []{typeof(ObjectConstructorDescriptor)});
                var data = (List<VariableDescription>)ser.Deserialize(sourceData.GetResource(localized));
                
                foreach (var variableDescription in data)
                {
                    yield return variableDescription;
                }
            }
        }

        /// <summary>
        /// Назначить индексы переменным
        /// </summary>
        public void AssignInputVariableIndexes()
        {
            // Follows the same rules as AssignVariableIndexes. LoadDescription calls this for
            // inputs and then AssignOutputVariableIndexes for outputs, so each list is numbered
            // independently starting at 0.
            AssignVariableIndexes(InputDescriptions);
        }

        /// <summary>
        /// Назначить индексы переменным
        /// </summary>
        public void AssignOutputVariableIndexes()
        {
            AssignVariableIndexes(OutputDescriptions);
        }

        /// <summary>
        /// Изменить версию загрузчика устройства
        /// </summary>
        /// <param name="newVersion">новая версия</param>
        /// <returns>новое описание</returns>
        public DeviceDescription ChangeLoaderDeviceVersion(ushort newVersion)
        {
            // Produces a shallow copy, so it shares lists and the architecture with this instance.
            // Because LoaderDeviceVersion is part of equality, the result equals this instance
            // only when newVersion matches the current version.
            var result = (DeviceDescription)this.MemberwiseClone();
            result.LoaderDeviceVersion = newVersion;
            return result;
        }

        public bool Equals(DeviceDescription other)
        {
            if (other == null)
            {
                return false;
            }
            // Two descriptions are equal when both loader versions match and the device names are
            // identical under an ordinal, case-sensitive comparison. All other properties are
            // ignored.
            return LoaderDeviceVersion == other.LoaderDeviceVersion && LoaderVersion == other.LoaderVersion &&
                   string.Equals(dev, other.dev, StringComparison.Ordinal);
        }
        public override bool Equals(object obj)
        {
            var other = obj as DeviceDescription;
            if (other == null)
            {
                return false;
            }
            return this.Equals(other);
        }
        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the same three values used by Equals, multiplying by 397 between steps;
                // unchecked lets the arithmetic wrap instead of throwing. A null name contributes
                // 0.
                return
                    ((this.loaderDeviceVersion.GetHashCode()*397) ^
                     this.loaderVersion.GetHashCode())*397 ^
                    (this.dev != null ? this.dev.GetHashCode() : 0);
            }
        }

        public static bool operator ==(DeviceDescription x, DeviceDescription y)
        {
            // object.Equals returns true when both arguments are null and false when exactly one
            // is null; otherwise it calls the overridden Equals above.
            return object.Equals(x, y);
        }
        public static bool operator !=(DeviceDescription x, DeviceDescription y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Назначить индексы переменным входов-выходов
        /// </summary>
        /// <param name="descriptions">описания входов-выходов</param>
        private static void AssignVariableIndexes(IEnumerable<InOutDescription> descriptions)
        {
            // The sequence is materialized once so that both checks and the ordering all see the
            // same items.
            var list = descriptions.ToList();
            // Indexes are all-or-nothing. If any item already has a non-negative index, every item
            // must have one, and then nothing is changed; a mix throws DeviceDescriptionException.
            // An empty list passes through without changes.
            if (list.Any(item => item.VariableIndex >= 0))
            {
                if (list.Any(item => item.VariableIndex < 0))
                    throw new DeviceDescriptionException();
                return;
            }

            var index = 0;
            // Larger types get the lower indexes. OrderByDescending is stable, so items of equal
            // size keep their list order. For example, sizes 1, 4, 1 in list order receive indexes
            // 1, 0, 2.
            foreach (var inOutDescription in list.OrderByDescending(item => Architecture.SizeOf(item.RealVariableType)))
            {
                inOutDescription.VariableIndex = index++;
            }
        }


        /// <summary>
        /// NonSerialized applies only to runtime binary serialization. XmlSerializer ignores it and
        /// works from public members, so these fields still travel through their public properties
        /// in XML.
        /// </summary>
        [NonSerialized]
        protected Architecture architecture = new Architecture();
        [NonSerialized]
        private uint id;
        [NonSerialized]
        private string name;
        [NonSerialized]
        private string description;
        [NonSerialized]
        private string image;
        [NonSerialized]
        private ushort loaderDeviceVersion;
        [NonSerialized]
        private ushort loaderVersion;
        [NonSerialized]
        private int startingAddress;
        [NonSerialized]
        private int frameBlocks;
        [NonSerialized]
        private bool enabledSetTime;
        private int modulesCount;
        [NonSerialized]
        private bool canFloat;
        [NonSerialized]
        private TypeCalibration typeCalibration;
        [NonSerialized]
        private bool canFilterInput;
        [NonSerialized]
        private DeviceFamily _deviceFamily;
        /// <summary>
        /// Starting as empty rather than null lets the write-once guard in the Dev setter accept
        /// the first assignment.
        /// </summary>
        private string dev = string.Empty;
        [NonSerialized]
        private bool canString;
        [NonSerialized]
        private int slotcount;
        [NonSerialized]
        public List<ItemElements> listElements = new List<ItemElements>();
        [NonSerialized]
        private string _rebootDeviceStrategy;
        [NonSerialized]
        private string _clockCorrectionStrategy;
        [NonSerialized]
        private MasterModbus _masterModbus;
        private List<InOutDescription> _outputDescriptions;
        private List<InOutDescription> _inputDescriptions;
        private string _deviceInputOutputFactory;
        private string[] _serviceVariables;
        private string _homePage;
        private string _groupName;
        [NonSerialized]
        private bool _canSetKey;
        [NonSerialized]
        private uint _extensionSlotCount;
        [NonSerialized]
        private bool _hasExtendedDevParameter;
        [NonSerialized]
        private int _codePage;
        [NonSerialized]
        private OnlineDebugProtocolDescription _onlineDebugDescription;
        [NonSerialized]
        private ushort _powerSupply;
        [NonSerialized]
        private string _deviceLine;
    }

    /// <summary>
    /// Описывает сущность
    /// </summary>
    [Serializable]
    public class ItemElements
    {
        /// <summary>
        /// Заголовок
        /// </summary>
        public string Title {
            get {
                return title;
            }
            set {
                title = value;
            }
        }

        /// <summary>
        /// Тип ФБ
        /// </summary>
        public FB TypeFB {
            get {
                return typeFB;
            }
            set {
                typeFB = value;
            }
        }
        /// <summary>
        /// Тип документа
        /// </summary>
        public TypeDocument TypeDocument {
            get {
                return typeDocument;
            }
            set {
                typeDocument = value;
            }
        }

        /// <summary>
        /// Устанавливает или получает имя Type.
        /// </summary>
        public string NameType {
            get {
                return nameType;
            }
            set {
                nameType = value;
            }
        }
        /// <summary>
        /// Устанавливает или получает имя группы.
        /// </summary>
        public string NameGroup {
            get {
                return nameGroup;
            }
            set {
                nameGroup = value;
            }
        }
        private string title;
        private FB typeFB;
        private TypeDocument typeDocument;
        /// <summary>
        /// Тип элемента  
        /// </summary>
        private string nameType = string.Empty;
        private string nameGroup = string.Empty;
    }
}
