using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.General {
    /// <summary>
    /// Equality is by the values GetEqualityAttributes gives, in order, not by reference.
    /// </summary>
    [Serializable]
    public abstract class ValueObject<T> : IEquatable<T> where T : ValueObject<T> {
        protected abstract IEnumerable<object> GetEqualityAttributes();

        public override bool Equals(object obj) {
            return Equals(obj as T);
        }

        public bool Equals(T other) {
            if ((object)other == null)
                return false;

            return GetEqualityAttributes().SequenceEqual(other.GetEqualityAttributes());
        }

        public override int GetHashCode() {
            return GetEqualityAttributes().Aggregate(17, (hash, value) => hash * 31 + (value?.GetHashCode() ?? 0));
        }

        public static bool operator ==(ValueObject<T> left, ValueObject<T> right) {
            return Equals(left, right);
        }

        public static bool operator !=(ValueObject<T> left, ValueObject<T> right) {
            return !(left == right);
        }
    }
}
