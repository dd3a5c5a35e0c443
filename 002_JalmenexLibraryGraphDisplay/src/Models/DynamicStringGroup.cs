using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    [Serializable]
    public sealed class DynamicStringGroup : IDynamicStringGroup, IEquatable<DynamicStringGroup>
    {
        /// <summary>
        /// A new group starts with one empty string rather than an empty list, so ToString has an
        /// entry to show.
        /// </summary>
        public IEnumerable<DynamicString> DynamicStrings { get; set; } = new List<DynamicString>()
        {
            new DynamicString()
        };

        #region IDynamicStringGroup

        public IEnumerable<IDynamicString> Strings => DynamicStrings;

        #endregion

        public override bool Equals(object obj) => Equals(obj as DynamicStringGroup);
        /// <summary>
        /// Equality is by order and content of the strings. Two groups with null lists are never
        /// equal.
        /// </summary>
        public bool Equals(DynamicStringGroup other) => other != null && DynamicStrings != null && other.DynamicStrings != null
                                                     && other.DynamicStrings.SequenceEqual(DynamicStrings);

        /// <summary>
        /// The hash uses the list's reference hash, so groups that are Equals can hash differently.
        /// </summary>
        public override int GetHashCode() => unchecked(-2043019051 * -1521134295) + EqualityComparer<IEnumerable<DynamicString>>.Default.GetHashCode(DynamicStrings);
        public override string ToString() => Strings.FirstOrDefault()?.StringValue ?? string.Empty;
    }
}
