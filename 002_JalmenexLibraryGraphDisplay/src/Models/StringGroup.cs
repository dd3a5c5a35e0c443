/*
 * A serializable group of string items compared by ordered, item-by-item equality; a new group
 * starts with a single default item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    [Serializable]
    public sealed class StringGroup : IStringGroup, IGroupValue, IEquatable<StringGroup>
    {
        public IEnumerable<StringGroupItem> StringGroupItems { get; set; } = new List<StringGroupItem>() { StringGroupItem.AsDefault() };

        public IEnumerable<IStringGroupItem> Strings => StringGroupItems;

        public override bool Equals(object obj) => Equals(obj as StringGroup);

        /// <summary>
        /// Groups are equal only when both item sequences are non-null and hold equal items in the
        /// same order; a null sequence on either side gives false.
        /// </summary>
        public bool Equals(StringGroup other)
            => other != null
            && StringGroupItems != null
            && other.StringGroupItems != null
            && other.StringGroupItems.SequenceEqual(StringGroupItems);

        public override int GetHashCode()
        {
            var hashCode = -2043019051;
            hashCode = hashCode * -1521134295 + EqualityComparer<IEnumerable<StringGroupItem>>.Default.GetHashCode(StringGroupItems);
            return hashCode;
        }

        /// <summary>
        /// Shows the first item's text, or an empty string when there are no items or that text is
        /// null.
        /// </summary>
        public override string ToString() 
            => Strings.FirstOrDefault()?.StringValue 
            ?? string.Empty;

        public bool IsNotEmpty()
            => StringGroupItems.Any();
    }
}
