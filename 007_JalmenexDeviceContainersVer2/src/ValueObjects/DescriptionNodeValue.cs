using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Jalmenex.DeviceContainersVer2.ValueObjects
{
    /// <summary>
    /// Объект-значение, описывающий узел, хранящий значение, с атрибутом, указывающим на определённый дескриптор.
    /// </summary>
    [Serializable]
    public sealed class DescriptionNodeValue
    {
        /// <summary>
        /// Хранит значение узла.
        /// </summary>
        private readonly string _value;

        /// <summary>
        /// Хранит имя дескриптора.
        /// </summary>
        [Obsolete("Используется только для совместимости со старыми проектами.")]
        private readonly string _name;

        /// <summary>
        /// Хранит имя атрибута, которое содержит в себе имя хранимого значения.
        /// </summary>
        private readonly string _propertyName;

        /// <summary>
        /// Id параметра.
        /// </summary>
        [OptionalField(VersionAdded = 1)]
        private readonly int? _parameterId;

        /// <summary>
        /// Возвращает Id параметра.
        /// </summary>
        public int ParameterId => _parameterId ?? -1;

        /// <summary>
        /// Возвращает имя атрибута, которое содержит в себе имя хранимого значения.
        /// </summary>
        public string PropertyName => _propertyName;

        /// <summary>
        /// Возвращает значение узла.
        /// </summary>
        public string Value => _value;

        /// <summary>
        /// Конструктор для версии с Id.
        /// </summary>
        public DescriptionNodeValue(int parameterId, string propertyName, string value)
        {
            // A negative id is reserved to mean "no id", so it is not accepted here.
            if (parameterId < 0)
                throw new ArgumentOutOfRangeException(nameof(parameterId));
            _parameterId = parameterId;
            _propertyName = propertyName ?? throw new ArgumentNullException(nameof(propertyName));
            _value = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Конструктор в целях совместимости.
        /// </summary>
        public DescriptionNodeValue(DescriptionNodeValueSnapshot snapshot)
        {
            // Compatibility path: no null checks on value or property name, unlike the other
            // constructor.
            _value = snapshot.Value;

            // A negative id marks a record stored by descriptor name; such a record must have a
            // name.
            if (snapshot.ParameterId < 0)
            {
                if (string.IsNullOrEmpty(snapshot.Name))
                    throw new ArgumentException("snapshot");
                // When an id is present the name is not kept, so a later snapshot carries a null
                // name.
                _name = snapshot.Name;
            }
            else
            {
                _parameterId = snapshot.ParameterId;
            }

            _propertyName = snapshot.PropertyName;
        }

        /// <summary>
        /// Создаёт простой снимок объекта, исключая методы.
        /// </summary>
        /// <returns>Возвращает простой объект, содержащий в себе все значения.</returns>
        public DescriptionNodeValueSnapshot CreateSnapshot()
        {
            // ParameterId is -1 when no id is stored, which the snapshot constructor reads back as
            // a name-based record.
            return new DescriptionNodeValueSnapshot(_value, _propertyName, ParameterId, _name);
        }

        /// <summary>
        /// Обновляет дескриптор.
        /// </summary>
        /// <param name="descriptorNodes">Дескриптор, в котором необходимо обновить значение.</param>
        internal void UpdateDescriptorNode(IEnumerable<DescriptionItem> descriptorNodes)
        {
            // Lookup by id when one is stored, otherwise by opening attribute compared with the
            // name, ignoring case.
            var desc = ParameterId >= 0
                ? descriptorNodes.FirstOrDefault(item => GetParamId(item) == ParameterId)
                : descriptorNodes.FirstOrDefault(item => string.Equals(item.OpeningAttributes, _name, StringComparison.OrdinalIgnoreCase));

            // If no descriptor matches, nothing is changed and no error is raised.
            desc?.SetPropertyValue(PropertyName, Value);
        }

        /// <summary>
        /// Перегрузка метода Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            var descriptionNodeValue = obj as DescriptionNodeValue;

            return descriptionNodeValue != null && Equals(descriptionNodeValue);
        }

        private bool Equals(DescriptionNodeValue other)
        {
            // Value and property name compare ignoring case; the hash code upper-cases them to
            // stay consistent.
            return _parameterId == other._parameterId
                && string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase)
                && string.Equals(_propertyName, other._propertyName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Перегрузка метода GetHashCode().
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = _value != null ? _value.ToUpperInvariant().GetHashCode() : 0;
                // 397 is an odd multiplier that spreads the fields; overflow is allowed by
                // unchecked.
                hashCode = hashCode * 397 ^ ParameterId.GetHashCode();
                return hashCode * 397
                       ^ (_propertyName != null ? _propertyName.ToUpperInvariant().GetHashCode() : 0);
            }
        }

        /// <summary>
        /// Перегрузка оператора ==
        /// </summary>
        public static bool operator ==(DescriptionNodeValue left, DescriptionNodeValue right)
        {
            // Goes through object.Equals, so two nulls are equal and null against an instance is
            // not.
            return Equals(left, right);
        }

        /// <summary>
        /// Перегрузка оператора !=
        /// </summary>
        public static bool operator !=(DescriptionNodeValue left, DescriptionNodeValue right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Возвращает id атрибута.
        /// </summary>
        internal static int GetParamId(DescriptionItem descriptor)
        {
            // A missing id attribute gives -1, matching the "no id" convention of ParameterId.
            var str = descriptor.GetPropertyValue("M0x0d");
            if (str == null) return -1;
            return str.ParseWithHexRecognitionAsInt();
        }
    }

    /// <summary>
    /// Простой объект, содержащий в себе все значения класса <see cref="DescriptionNodeValue"/>.
    /// </summary>
    public sealed class DescriptionNodeValueSnapshot
    {
        /// <summary>
        /// Хранит значение атрибута.
        /// </summary>
        public string Value { get; }

        /// <summary>
        /// Хранит имя атрибута, которое содержит в себе имя хранимого значения.
        /// </summary>
        public string PropertyName { get; }

        /// <summary>
        /// Возвращает Id параметра.
        /// </summary>
        public int ParameterId { get; }

        /// <summary>
        /// Хранит имя дескриптора.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="DescriptionNodeValueSnapshot"/>.
        /// </summary>
        public DescriptionNodeValueSnapshot(string value, string propertyName, int parameterId, string name)
        {
            Value = value;
            PropertyName = propertyName;
            ParameterId = parameterId;
            Name = name;
        }
    }
}
