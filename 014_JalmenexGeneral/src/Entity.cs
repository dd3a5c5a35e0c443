/*
 * Gives entities identity-based equality: two entities are equal when their GetUniqueAttribute
 * values are equal, and the hash comes from that same value. Version takes no part in equality.
 */
using System;

namespace Jalmenex.General {
    [Serializable]
    public abstract class Entity<TUniqueId> : IEquatable<Entity<TUniqueId>> {
        /// <summary>
        /// The backing field is not serialized, so a deserialized entity has Version 0.
        /// </summary>
        [field: NonSerialized]
        public uint Version { get; set; }

        protected abstract TUniqueId GetUniqueAttribute();

        public override bool Equals(object obj) {
            var other = obj as Entity<TUniqueId>;

            return other != null && Equals(other);
        }

        public bool Equals(Entity<TUniqueId> other) {
            if ((object)other == null)
                return false;

            return GetUniqueAttribute().Equals(other.GetUniqueAttribute());
        }

        public override int GetHashCode() {
            return GetUniqueAttribute().GetHashCode();
        }

        public static bool operator ==(Entity<TUniqueId> left, Entity<TUniqueId> right) {
            // The static object.Equals treats two nulls as equal and one null as unequal;
            // otherwise it calls the virtual Equals.
            return Equals(left, right);
        }

        public static bool operator !=(Entity<TUniqueId> left, Entity<TUniqueId> right) {
            return !(left == right);
        }
    }
}
