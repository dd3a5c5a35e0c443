using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Represents comparable array of variables.
    /// </summary>
    public sealed class VariableValueAsArray
    {
        /// <summary>
        /// Actual variable value.
        /// </summary>
        public IReadOnlyList<object> Value { get; }

        /// <summary>
        /// Creates <see cref="VariableValueAsArray"/>.
        /// </summary>
        /// <param name="values">Variable values.</param>
        public VariableValueAsArray(IEnumerable<object> values)
        {
            // The input is copied once, so later changes to the source sequence are not seen.
            Value = values.ToArray();
            EnforceArrayElementsInvariants(Value);
        }

        /// <summary>
        /// Extracts values from buffer.
        /// </summary>
        /// <param name="variableType">Type of value to unpack.</param>
        /// <returns>Instance of <see cref="Object"/>.</returns>
        public byte[] GetValueAsByteArray(VariableType variableType)
        {
            var converter = VariableValueConverter.Instance;
            // Every element is packed with the same type, so the result length is the element
            // count times the type width, for example three UInt values give six bytes.
            return Value.SelectMany(item => converter.ConvertFrom(item, variableType)).ToArray();
        }

        #region Equality members

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            return obj is VariableValueAsArray variableValueAsArray && Equals(variableValueAsArray);
        }

        /// <summary>
        /// Compares element sequences of two arrays.
        /// </summary>
        /// <param name="other">Instance to compare with.</param>
        /// <returns><c>true</c> if sequences are equal, otherwise <c>false</c>.</returns>
        public bool Equals(VariableValueAsArray other)
        {
            // Comparison is element by element with Equals, in order; a null other throws.
            return Value.Cast<object>().SequenceEqual(other.Value.Cast<object>());
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            int hashCode = 0;
            foreach(var item in Value)
            {
                // The hash depends on order, matching the ordered equality above.
                hashCode = (hashCode * 397) ^ item.GetHashCode();
            }
            return hashCode;
        }

        private static void EnforceArrayElementsInvariants(IReadOnlyCollection<object> values)
        {
            // An empty sequence passes the check; a null element throws when its type is read.
            var firstElementType = values.ElementAtOrDefault(0)?.GetType();
            var violatesInvariants = values
                .Select(obj => obj.GetType())
                .Any(type => type != firstElementType || type.IsArray);
            if (violatesInvariants)
            {
                throw new ArgumentException(nameof(values));
            }
        }

        #endregion
    }
}
