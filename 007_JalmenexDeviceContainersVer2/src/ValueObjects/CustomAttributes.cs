using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.DeviceContainersVer2.ValueObjects
{
    /// <summary>
    /// Значение дополнительные настроек.
    /// </summary>
    public sealed class CustomAttributes
        : IEquatable<CustomAttributes>, IFormattable
    {
        /// <summary>
        /// Значение параметра.
        /// </summary>
        private readonly uint _value;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CustomAttributes"/>.
        /// </summary>
        /// <param name="value">
        /// Входящее значение.
        /// </param>
        private CustomAttributes(uint value)
        {
            // Bit set of flags; the known single flags are 2, 4 and 16.
            _value = value;
        }

        /// <summary>
        /// Представляет атрибут, который разрешает чтение параметра по сети, но не разрешает запись.
        /// </summary>
        public static CustomAttributes ReadOnlyByNetwork
        {
            get;
        } =
            new CustomAttributes(2);

        /// <summary>
        /// Представляет атрибут, который запрещает показывать параметр в интерфейсе пользователя.
        /// </summary>
        public static CustomAttributes Invisible
        {
            get;
        } =
            new CustomAttributes(4);

        /// <summary>
        /// Представляет атрибут, который запрещает читать параметр для сохранения в файле, либо записывать параметр из файла.
        /// </summary>
        public static CustomAttributes Archivable
        {
            get;
        } =
            new CustomAttributes(16);

        /// <summary>
        /// Не содержит атрибутов.
        /// </summary>
        public static CustomAttributes Empty
        {
            get;
        } =
            new CustomAttributes(0);

        /// <summary>
        /// Возвращает атрибуты из строки с десятичным или шестнадцатиричным значением атрибутов.
        /// </summary>
        /// <param name="value">Строка, содержащая значение атрибутов.</param>
        /// <returns>Атрибуты.</returns>
        public static CustomAttributes FromString(string value)
        {
            // A null string gives Empty. Decimal or hex text is parsed as int and cast to uint, so
            // a negative number sets high bits.
            return value == null
                ? Empty
                : new CustomAttributes((uint) value.ParseWithHexRecognitionAsInt());
        }

        /// <summary>
        /// Возвращает комбинацию значений атрибутов.
        /// </summary>
        /// <param name="attributes">Атрибуты, комбинацию которых необходимо получить.</param>
        /// <returns>Комбинацию атрибутов.</returns>
        public CustomAttributes Or(params CustomAttributes[] attributes)
        {
            // With no arguments the same instance is returned, not a copy.
            if (attributes.Any())
            {
                // Example: 2.Or(4, 16) gives 22.
                return new CustomAttributes(
                    _value | attributes
                        .Select(item => item._value)
                        .Aggregate((a, b) => a | b));
            }

            return this;
        }

        /// <summary>
        /// Возвращает комбинацию значений атрибутов.
        /// </summary>
        /// <param name="attributes">Атрибуты, комбинацию которых необходимо получить.</param>
        /// <returns>Комбинацию атрибутов.</returns>
        public static CustomAttributes Join(IEnumerable<CustomAttributes> attributes)
        {
            // DefaultIfEmpty makes an empty input give 0 (Empty) instead of throwing from
            // Aggregate.
            return new CustomAttributes(
                attributes.Select(item => item._value)
                    .DefaultIfEmpty()
                    .Aggregate((a, b) => a | b));
        }

        /// <summary>
        /// Возвращает пересечение значений атрибутов.
        /// </summary>
        /// <param name="attributes">Атрибуты, пересечение которых необходимо получить.</param>
        /// <returns>Пересечение атрибутов.</returns>
        public CustomAttributes And(params CustomAttributes[] attributes)
        {
            // With no arguments this instance is returned unchanged rather than cleared.
            if (attributes.Any())
            {
                // Example: 22.And(6) gives 6 & 22 = 6.
                return new CustomAttributes(
                    _value & attributes
                        .Select(item => item._value)
                        .Aggregate((a, b) => a & b));
            }

            return this;
        }

        /// <summary>
        /// Проверяет наличие атрибутов в комбинации.
        /// </summary>
        /// <param name="attribute">Атрибуты, наличие которых необходимо проверить.</param>
        /// <returns>
        /// Возвращает true, если заданный атрибут содержится в комбинации; в противном случае - false.
        /// </returns>
        public bool Contains(CustomAttributes attribute)
        {
            // True if any bit is shared, not all of them: 22 contains 6 although 6 includes 4 and
            // 22 includes 2 and 4. Checking Empty is always false.
            return (_value & attribute._value) > 0;
        }

        /// <summary>
        /// Проверяет равенство атрибутов.
        /// </summary>
        /// <param name="other">Атрибуты для проверки равенства.</param>
        /// <returns>Возвращает true, в случае равенства, если нет - false.</returns>
        public bool Equals(CustomAttributes other)
        {
            if (ReferenceEquals(null, other))
                return false;
            return ReferenceEquals(this, other) || _value == other._value;
        }

        /// <summary>
        /// Проверяет равенство атрибутов.
        /// </summary>
        /// <param name="obj">Атрибуты для проверки равенства.</param>
        /// <returns>Возвращает true, в случае равенства, если нет - false.</returns>
        public override bool Equals(object obj)
        {
            // Equality is by value, so separately parsed instances with the same bits are equal
            // and hash the same.
            return ReferenceEquals(this, obj) || obj is CustomAttributes && Equals((CustomAttributes) obj);
        }

        /// <summary>
        /// Возвращает хэшкод атрибутов.
        /// </summary>
        /// <returns>Хэшкод атрибутов.</returns>
        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        /// <summary>
        /// Возвращает строку с наличием каждого из известных атрибутов.
        /// </summary>
        /// <returns>
        /// Строковое представление атрибутов.
        /// </returns>
        public override string ToString()
        {
            // Lists only the three known flags; other bits do not show here.
            return $"{nameof(Invisible)}={Contains(Invisible)}, " + $"{nameof(Archivable)}={Contains(Archivable)}, " +
                   $"{nameof(ReadOnlyByNetwork)}={Contains(ReadOnlyByNetwork)}";
        }

        /// <summary>
        /// Возвращает строковое представление атрибутов.
        /// </summary>
        /// <param name="format">Необходимый формат.</param>
        /// <param name="formatProvider">Поставщик формата.</param>
        /// <returns>Строковое представление атрибутов.</returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Formats the raw number, e.g. format "X" gives hex.
            return _value.ToString(format, formatProvider);
        }
    }
}
