using System;
using System.Xml.Serialization;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Represent basic properties of variable.
    /// </summary>
    public class VariableTemplate: ICloneable
    {
        /// <summary>
        /// Name of variable.
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Type of data stored in variable.
        /// </summary>
        [XmlAttribute("type")]
        public VariableType ValueType { get; set; }

        /// <summary>
        /// Type of storage where variable will be saved.
        /// </summary>
        [XmlAttribute("storage")]
        public StorageType StorageType { get; set; }

        /// <summary>
        /// Variable default value.
        /// </summary>
        [XmlIgnore]
        public object DefaultValue { get; set; }

        /// <summary>
        /// Creates instance of <see cref="VariableTemplate"/>.
        /// </summary>
        public VariableTemplate()
        {
        }
        /// <summary>
        /// Creates instance of <see cref="VariableTemplate"/>.
        /// </summary>
        public VariableTemplate(VariableType valueType, StorageType storageType, object defaultValue = null)
        {
            ValueType = valueType;
            StorageType = storageType;
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// Instance of <see cref="VariableTemplate"/>.
        /// </summary>
        /// <param name="name">Name of variable.</param>
        /// <param name="valueType">Type of data stored in variable.</param>
        /// <param name="storageType">Type of storage where variable will be saved.</param>
        /// <param name="defaultValue">Variable default value.</param>
        public VariableTemplate(string name, VariableType valueType, StorageType storageType, object defaultValue = null)
            : this(valueType, storageType, defaultValue)
        {
            // Name is set after the chained constructor, so the other three properties are already
            // assigned when it runs.
            Name = name;
        }

        /// <summary>
        /// Create instance copy. Actually, works as "deep" copying.
        /// </summary>
        /// <returns>New instance of <see cref="VariableTemplate"/>.</returns>
        public object Clone()
        {
            // DefaultValue is copied (arrays are duplicated); Name is duplicated as a new string.
            var result = new VariableTemplate(ValueType, StorageType,
                DefaultValue is Array ? ((Array)DefaultValue).Clone() : DefaultValue)
            {
                Name = Name == null ? null : string.Copy(Name)
            };
            return result;
        }

        public override string ToString()
        {
            // DefaultValue is left out of the text form.
            return $"{nameof(VariableTemplate)} [{nameof(Name)}={Name}, {nameof(ValueType)}={ValueType}, {nameof(StorageType)}={StorageType}]";
        }
    }
}
