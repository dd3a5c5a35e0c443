/*
 * A serializable pair of a display string and an unsigned bound value, with value equality over
 * both fields.
 */
using System;
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    [Serializable]
    public sealed class StringGroupItem : IStringGroupItem, IEquatable<StringGroupItem>
    {
        public string StringValue { get; set; } = string.Empty;

        public StringGroupItem() { }

        /// <summary>
        /// A null value is stored as an empty string, so StringValue starts non-null from either
        /// constructor; its setter can still assign null.
        /// </summary>
        public StringGroupItem(string value, uint bindedVariableValue)
        {
            StringValue = value ?? string.Empty;
            BindedVariableValue = bindedVariableValue;
        }

        public uint BindedVariableValue { get; set; }

        public override bool Equals(object obj) => Equals(obj as StringGroupItem);

        /// <summary>
        /// Equal only when both the text and the bound value match.
        /// </summary>
        public bool Equals(StringGroupItem other)
        {
            return other != null
                && StringValue == other.StringValue
                && BindedVariableValue == other.BindedVariableValue;
        }

        public override int GetHashCode()
        {
            // Combines the hashes of both compared fields, so items that are equal also hash
            // equally.
            var hashCode = 573238449;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(StringValue);
            hashCode = hashCode * -1521134295 + BindedVariableValue.GetHashCode();
            return hashCode;
        }

        public override string ToString() => StringValue;

        /// <summary>
        /// The default item has bound value 0 and the Text string from the resources.
        /// </summary>
        internal static StringGroupItem AsDefault() => new StringGroupItem { BindedVariableValue = 0, StringValue = Resources.Text };
    }
}
