/*
 * Describes one device input or output pin as read from parameter templates: its titles and
 * resource-keyed texts, its template and real types, its parameter and variable indexes, and
 * references to XML extension files. ParameterId and VariableIndex together build the
 * identificator that serves as the entity's unique attribute and drives Equals. CreateSnapshot
 * copies the state out and the snapshot constructor rebuilds it. The class is also serialized, and
 * optional fields plus a deserialization hook keep data that lacks newer fields readable.
 * Extensions are read from disk only when enumerated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
    [Serializable]
    [XmlInclude(typeof(InputOutputDescription))] //Добавляем производные типы, чтобы корректно работать с XmlSerialize
    public class InOutDescription : Entity<InputOutputIdentificator>, IExportMetadata, IInputOutputDescription, IEquatable<InputOutputIdentificator>
    {
        /// <summary>
        /// Номер параметра протокола Modbus, начиная с 1.
        /// </summary>
        private int _index = -1;

        private string _title;

        /// <summary>
        /// Объявленный в шаблоне параметров тип пина
        /// </summary>
        private VariableType _typeAnaloguePin;
        private string _description;
        private string _moduleName;
        private string _company;

        /// <summary>
        /// Номер параметра модуля, задается в шаблоне параметров 
        /// </summary>
        private int _parameterIndex = -1;

        private string _parametersFileSource;
        private string _parameterTypesFileSource;
        private string _groupName;

        /// <summary>
        /// This field is optional, so serialized data without it still loads. It then stays null
        /// and Extensions yields nothing.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private List<string> _extensionReferences = null;
        /// <summary>
        /// This field is not serialized, so after deserialization it is null and Extensions loads
        /// again from _extensionReferences.
        /// </summary>
        [NonSerialized]
        private IEnumerable<ParameterExtension> _extensions = null;

        private string _containerName;

        /// <summary>
        /// Введено в связи с реализацией новой версии шаблонов параметров 0.7.1.0
        /// </summary>
        [OptionalField] 
        private VariableType _realVariableType = VariableType.None;

        [NonSerialized]
        protected ParameterLocation _parameterLocation = null;
        [NonSerialized]
        private InputOutputIdentificator _identification = InputOutputIdentificator.Empty;

        public string ContainerName 
        {
            get {
                return _containerName;
            }
            set {
                // The name is write-once: the first non-null value fixes it and any later
                // assignment throws. Assigning null while it is still null is allowed.
                if (_containerName != null)
                {
                    throw new InvalidOperationException();
                }

                _containerName = value;
            }
        }

        public string ParameterTypesFileSource 
        {
            get {
                return _parameterTypesFileSource;
            }
            set {
                _parameterTypesFileSource = value;
            }
        }

        public string ParametersFileSource {
            get {
                return _parametersFileSource;
            }
            set {
                _parametersFileSource = value;
            }
        }

        public int ParameterId 
        {
            get {
                // A _parameterIndex of -1 means no template parameter number, so the Modbus index
                // is reported instead; _parameterIndex -1 with _index 5 gives 5.
                return _parameterIndex == -1
                    ? _index
                    : _parameterIndex;
            }
            set
            {
                // The value is write-once only after a non-negative number is stored; a negative
                // stored value can still be replaced.
                if (_parameterIndex >= 0)
                {
                    throw new InvalidOperationException();
                }

                _parameterIndex = value;
                // The identificator is rebuilt from both indexes here and in the VariableIndex
                // setter, so it reflects the latest values whichever is set first.
                _identification = new InputOutputIdentificator(value, _index);
            }
        }

        public string Company
        {
            get => _company;
            set => _company = value;
        }

        public string ModuleName
        {
            get => _moduleName;
            set => _moduleName = value;
        }

        /// <summary>
        /// Человекочитаемый формат пина
        /// </summary>
        public string Description 
        {
            get
            {
                // Null or empty text is returned as is. Any other text is looked up as a resource
                // key and returned unchanged when no resource matches.
                if (string.IsNullOrEmpty(_description))
                {
                    return _description;
                }

                return Resources.ResourceManager.GetString(_description) ?? _description;
            }
            set => _description = value;
        }

        /// <summary>
        /// Тип пина, объявленный в шаблоне параметра
        /// </summary>
        public VariableType PinType 
        {
            get {
                return _typeAnaloguePin;
            }
            set {
                _typeAnaloguePin = value;
            }
        }

        /// <summary>
        /// Номер переменной в объекте, начиная с 1, как в Modbus. Т.е. первая переменная имеет VariableIndex = 1.
        /// </summary>
        public int VariableIndex {
            get {
                return _index;
            }
            set {
                _index = value;
                _identification = new InputOutputIdentificator(_parameterIndex, value);
            }
        }

        public string Title
        {
            get => _title;
            set => _title = value;
        }

        /// <summary>
        /// Группа, к которой относится пин
        /// </summary>
        public string GroupName
        {
            get
            {
                // Uses the same resource-key lookup as Description.
                if (string.IsNullOrEmpty(_groupName))
                {
                    return _groupName;
                }

                return Resources.ResourceManager.GetString(_groupName) ?? _groupName;
            }
            set => _groupName = value;
        }

        /// <summary>
        /// Полный тип пина характеризует объём памяти, которую пин занимает. 
        /// </summary>
        public VariableType RealVariableType 
        {
            get {
                // None means no separate real type was given, so the template pin type is used.
                return _realVariableType != VariableType.None
                    ? _realVariableType
                    : _typeAnaloguePin;
            }
            set {
                _realVariableType = value;
            }
        }

        [XmlElement("DependentOnParameterPinTypeReference")]
        public string ExtensionReferences
        {
            // SingleOrDefault throws if more than one reference is stored. The setter never stores
            // more than one, but the snapshot constructor can.
            get => _extensionReferences?.SingleOrDefault();
            // Для обратной совместимости с сериализацией это свойство пришлось поменять
            // Свойства только для десериализации гарантированно не будут использоваться в коде
            set => _extensionReferences = value is null ? new List<string>() : new List<string>{value};
        }

        /// <summary>
        /// The cached value is the iterator from LoadExtensions, so files are opened and
        /// deserialized each time the sequence is enumerated, not when the property is read.
        /// </summary>
        public IEnumerable<ParameterExtension> Extensions => _extensions ??= LoadExtensions();

        /// <summary>
        /// Always null here, and the setter ignores values; derived types can override both.
        /// </summary>
        public virtual bool? UsedBitMask {
            get { return null; }
            set { }
        }

        public IOCalibrationType CalibrationType { get; set; }

        public InOutDescription()
        {
        }

        /// <summary>
        /// Raw fields are copied, so an unset real type stays None and Description keeps its
        /// resource key. The identificator and parameter location come from the snapshot rather
        /// than being rebuilt by the index setters.
        /// </summary>
        public InOutDescription(InOutDescriptionSnapshot snapshot)
        {
            _title = snapshot.Title;
            _index = snapshot.VariableIndex;
            _typeAnaloguePin = snapshot.AnalogPinType;
            _description = snapshot.Description;
            _moduleName = snapshot.ModuleName;
            _company = snapshot.Company;
            _parameterIndex = snapshot.ParameterId;
            _parametersFileSource = snapshot.ParameterFileSource;
            _parameterTypesFileSource = snapshot.ParameterTypesFileSource;
            _groupName = snapshot.GroupName;
            _realVariableType = snapshot.RealVariableType;
            // ToList gives this instance its own list, separate from the snapshot's array.
            _extensionReferences = snapshot.ExtensionReferences?.ToList();
            _extensions = snapshot.Extensions;
            _containerName = snapshot.ContainerName;
            _parameterLocation = snapshot.ParameterLocation;
            _identification = snapshot.Identificator;
            CalibrationType = snapshot.CalibrationType;
        }

        /// <summary>
        /// Raw field values are passed rather than resolved property values, so a round trip
        /// through the snapshot constructor restores the same state.
        /// </summary>
        public InOutDescriptionSnapshot CreateSnapshot()
        {
            return new InOutDescriptionSnapshot(
                _title,
                _index,
                _typeAnaloguePin,
                _description,
                _moduleName,
                _company,
                _parameterIndex,
                _parametersFileSource,
                _parameterTypesFileSource,
                _groupName,
                _realVariableType,
                _extensionReferences,
                _extensions,
                _containerName,
                _parameterLocation,
                _identification,
                CalibrationType);
        }

        /// <summary>
        /// The entries are materialized at once. Each has only RealVariableType set, so ParameterId
        /// and VariableIndex stay -1.
        /// </summary>
        public static IEnumerable<InOutDescription> RepeatAsDiscrete(int count)
        {
            // Each entry is a separate instance.
            return Enumerable.Range(0, count).Select(_ => new InOutDescription { RealVariableType = VariableType.Boolean }).ToList();
        }

        #region Container

        public ParameterLocation CreateContainerParameterLocation()
        {
            // A container location needs both a container name and a non-negative ParameterId; if
            // either is missing, the call throws.
            if (_containerName == null) 
            {
                throw new ProgrammableRelayException();
            }

            if (ParameterId < 0) 
            {
                throw new ProgrammableRelayException();
            }

            // The first location built is cached and returned by every later call.
            return _parameterLocation ??= new ParameterLocation(_containerName, ParameterId);
        }
        #endregion

        private IEnumerable<ParameterExtension> LoadExtensions()
        {
            if (_extensionReferences == null)
            {
                yield break;
            }

            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(ParameterExtension));

            foreach (var reference in _extensionReferences)
            {
                // Each reference is opened as a file path. A missing file throws only when
                // enumeration reaches it, and each file is closed once enumeration moves past its
                // item.
                using (var file = File.OpenRead(reference))
                {
                    yield return (ParameterExtension)serializer.Deserialize(file);
                }
            }
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            // This runs before fields are filled, so data lacking the optional real-type field
            // leaves it at None and RealVariableType falls back to PinType.
            _realVariableType = VariableType.None;
        }

        #region Overrides of Entity<InputOutputIdentificator>

        /// <summary>
        /// The unique attribute is the identificator alone, so two descriptions with equal indexes
        /// share it whatever their other data.
        /// </summary>
        protected override InputOutputIdentificator GetUniqueAttribute()
        {
            return _identification;
        }
        #endregion

        #region IEquatable<InputOutputIdentificator> Members

        /// <summary>
        /// The comparison uses the identificator type's == operator.
        /// </summary>
        public bool Equals(InputOutputIdentificator otherIdentificator)
        {
            return _identification == otherIdentificator;
        }
        #endregion
    }
}
