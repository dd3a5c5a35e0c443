/*
 * Holds an ordered sequence of DynamicString items and exposes it through IDynamicStringGroup; two
 * groups are equal when their items match one by one in order.
 */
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
        /// A new group starts with one empty DynamicString rather than no items, so its ToString
        /// yields an empty string.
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
        /// When either sequence is null the result is false, even when a group is compared with
        /// itself.
        /// </summary>
        public bool Equals(DynamicStringGroup other) => other != null && DynamicStrings != null && other.DynamicStrings != null
                                                     && other.DynamicStrings.SequenceEqual(DynamicStrings);

        /// <summary>
        /// The hash combines the hashes of the strings in order, so groups that are Equals hash alike.
        /// </summary>
        public override int GetHashCode() => unchecked((DynamicStrings ?? Enumerable.Empty<DynamicString>()).Aggregate(-2043019051, (h, s) => h * -1521134295 + EqualityComparer<DynamicString>.Default.GetHashCode(s)));
        /// <summary>
        /// Shows only the first string; DynamicTextViewModel.Text uses this as the control's
        /// displayed text.
        /// </summary>
        public override string ToString() => Strings.FirstOrDefault()?.StringValue ?? string.Empty;
    }
}
