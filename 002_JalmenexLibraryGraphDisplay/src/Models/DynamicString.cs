/*
 * Pairs a string with a uint value, compared and hashed by both, so instances can be matched item
 * by item inside sequences such as DynamicStringGroup.
 */
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    [Serializable]
    public sealed class DynamicString : IDynamicString, IEquatable<DynamicString>
    {
        public DynamicString()
        {

        }

        public DynamicString(string value, uint bindedVariableValue)
        {
            // A null value becomes empty here, though the property setter still accepts null.
            StringValue = value ?? string.Empty;
            BindedVariableValue = bindedVariableValue;
        }

        public string StringValue { get; set; } = string.Empty;
        public uint BindedVariableValue { get; set; }
        
        public override bool Equals(object obj) => Equals(obj as DynamicString);
        public bool Equals(DynamicString other) => other != null && StringValue == other.StringValue && BindedVariableValue == other.BindedVariableValue;
        /// <summary>
        /// EqualityComparer hashes a null StringValue as 0 instead of throwing; unchecked lets the
        /// overflowing constant product compile.
        /// </summary>
        public override int GetHashCode() => (unchecked(573238449 * -1521134295) + EqualityComparer<string>.Default.GetHashCode(StringValue)) * -1521134295 + BindedVariableValue.GetHashCode();
        public override string ToString() => StringValue;
    }
}
