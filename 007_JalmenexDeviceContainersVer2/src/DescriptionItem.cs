using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.DeviceContainersVer2
{
    /// <summary>
    /// Раздел описания <c>[TAG атрибуты]...[/TAG]</c>: собственный текст раздела (строки
    /// <c>ИМЯ = ЗНАЧЕНИЕ</c>) и вложенные разделы.
    /// </summary>
    public sealed class DescriptionItem
    {
        public DescriptionItem(string tag, string value, IEnumerable<DescriptionItem> children = null)
        {
            Tag = tag;
            Value = value;
            Children = children?.ToList() ?? new List<DescriptionItem>();
        }

        /// <summary>
        /// Имя раздела.
        /// </summary>
        public string Tag { get; }

        /// <summary>
        /// Текст открывающего тега после имени раздела (имя дескриптора, свойства и т.п.).
        /// </summary>
        public string OpeningAttributes { get; set; }

        /// <summary>
        /// Собственный текст раздела без вложенных разделов.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Вложенные разделы.
        /// </summary>
        public List<DescriptionItem> Children { get; }

        /// <summary>
        /// Разделы равны по имени, атрибутам, тексту и вложенным разделам, так что копия, прочитанная
        /// заново из файла, находится среди разделов оригинала.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is DescriptionItem other
                   && string.Equals(Tag, other.Tag, StringComparison.Ordinal)
                   && string.Equals(OpeningAttributes ?? string.Empty, other.OpeningAttributes ?? string.Empty, StringComparison.Ordinal)
                   && string.Equals(Value ?? string.Empty, other.Value ?? string.Empty, StringComparison.Ordinal)
                   && Children.SequenceEqual(other.Children);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (Tag.GetHashCode() * 397) ^ (Value ?? string.Empty).GetHashCode();
            }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(OpeningAttributes) ? $"[{Tag}]" : $"[{Tag} {OpeningAttributes}]";
        }
    }
}
