/*
 * Holds one module parameter as read from or written to XML: name, type name, default, limits,
 * group, display name, access flags, an index within the module and an optional usage dependency.
 * Values are plain strings and flags with no validation. Index defaults to -1 and is marked
 * XmlIgnore, so it is set only through the three-argument constructor or its setter, never from
 * XML.
 */
namespace Jalmenex.ProgrammableRelay {
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;


    /// <summary>
    /// Параметр модуля для сериализации xml модуля.
    /// </summary>
    [Serializable]
    public sealed class ParameterDescription {
        private string _name;
        private string _typeName;
        private string _defaultValue;
        private string _description;
        private string _minValue;
        private string _maxValue;
        private string _groupName;
        private string _displayName;
        private bool _isReadOnly;
        private bool _isWriteOnly;


        private int _index = -1;

        /// <summary>
        /// OptionalField lets binary deserialisation of data lacking this field succeed, leaving
        /// the field at its default of false or null.
        /// </summary>
        [OptionalField( VersionAdded = 1 )]
        private bool _isVirtual;

        [OptionalField( VersionAdded = 2 )]
        private ParameterDescriptionDependency _dependant;

        #region Public property

        public bool IsWriteOnly {
            get { return _isWriteOnly; }
            set { _isWriteOnly = value; }
        }

        /// <summary>
        /// Признак виртуального параметра.
        /// </summary>
        public bool IsVirtual {
            get { return _isVirtual; }
            set { _isVirtual = value; }
        }

        /// <summary>
        /// Very simple boolean, T/F that tells users whether or not a variable can be changed,
        /// default is F (changeable)
        /// </summary>
        public bool IsReadOnly {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }

        public string DisplayName {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string GroupName {
            get { return _groupName; }
            set { _groupName = value; }
        }


        /// <summary>
        /// MinValue, MaxValue and DefaultValue are kept as text and are never parsed or compared in
        /// this class.
        /// </summary>
        public string MaxValue {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public string MinValue {
            get { return _minValue; }
            set { _minValue = value; }
        }


        public string Description {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Возвращает индекс данного параметра в модуле
        /// </summary>
        [XmlIgnore]
        public int Index {
            get { return _index; }
            set { _index = value; }
        }

        public string DefaultValue {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public string TypeName {
            get { return _typeName; }
            set { _typeName = value; }
        }

        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Позволяет назначить параметру другой параметр-зависимость. 
        /// Если условие соблюдается, параметр становится доступным для использования.
        /// </summary>
        public ParameterDescriptionDependency UsageDependsOn {
            // Null, the field default, when the parameter has no dependency.
            get { return _dependant; }
            set { _dependant = value; }
        }


        #endregion //Public property

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; it leaves Index at -1.
        /// </summary>
        public ParameterDescription() {}

        /// <summary>
        /// The type argument is stored as TypeName; every other property stays at its default.
        /// </summary>
        public ParameterDescription( string name , string type , int index ) {
            _name = name;
            _typeName = type;
            _index = index;
        }
    }
}
