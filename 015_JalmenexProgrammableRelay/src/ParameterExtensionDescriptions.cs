using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Jalmenex.ProgrammableRelay {
	/// <summary>
	/// Параметр модуля для сериализации xml модуля.
	/// </summary>
    [Serializable]
    public class ParameterExtensionDescriptions {
        private string _description;

        public string Description {
            get { return _description; }
            set { _description = value; }
        }
    }

    /// <summary>
    /// Расширение параметра, читаемое из xml-файла расширения.
    /// </summary>
    [Serializable]
    public sealed class ParameterExtension : ParameterExtensionDescriptions {
    }

    /// <summary>
    /// Значение для перечисления в конкретном параметре.
    /// </summary>
    [Serializable]
    public sealed class ItemEnum {
        /// <summary>
        /// Index is the number stored for the value, and Value is the text shown for it.
        /// </summary>
        private int _index;
        private string _value;


        public string Value {
            get { return _value; }
            set { _value = value; }
        }

        public int Index {
            get { return _index; }
            set { _index = value; }
        }
    }

    /// <summary>
    /// Тип параметра в библиотеке типов параметров.
    /// </summary>
    [Serializable]
    public sealed class ParameterTypeDescription {
        private string _name;
        /// <summary>
        /// TypeValues is null until it is assigned or loaded, so callers should check it before
        /// reading it.
        /// </summary>
        private List<ItemEnum> _typeValues;
        private string _type;

        /// <summary>
        /// Название типа
        /// </summary>
        [OptionalField] private string _displayName;

        /// <summary>
        /// Название типа
        /// </summary>
        public string DisplayName {
            get { return _displayName; }
            set { _displayName = value; }
        }

        /// <summary>
        /// Тип параметра.
        /// </summary>
        public string Type {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Имя типа.
        /// </summary>
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Значения типа
        /// </summary>
        public List<ItemEnum> TypeValues {
            get { return _typeValues; }
            set { _typeValues = value; }
        }
    }

}
