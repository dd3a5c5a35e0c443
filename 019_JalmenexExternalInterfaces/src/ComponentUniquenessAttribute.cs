/*
 * Base for value equality: two attributes are equal when their equality values match element by
 * element in order, and the hash is built from those same values.
 */
using Jalmenex.General;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ExternalInterfaces
{
	public abstract class ComponentUniquenessAttribute
	{
		protected abstract IEnumerable<object> GetEqualityAttributes();

		protected abstract ComponentTypesEnum ComponentType { get; }

		public override bool Equals(object obj)
		{
			return Equals(obj as ComponentUniquenessAttribute);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hash = 17;
				foreach (var obj in GetEqualityAttributes())
				{
					// Starts at 17 and folds in each value as hash * 31 + itemHash, with null
					// counted as 0; unchecked lets the sum wrap on overflow.
					hash = hash * 31 + (obj == null ? 0 : obj.GetHashCode());
				}
				return hash;
			}
		}

		private bool Equals(ComponentUniquenessAttribute other)
		{
			// ComponentType is not compared unless a derived type includes it in
			// GetEqualityAttributes.
			return other != null && GetEqualityAttributes().SequenceEqual(other.GetEqualityAttributes());
		}

		public static bool operator ==(ComponentUniquenessAttribute a, ComponentUniquenessAttribute b)
		{
			// The static object.Equals returns true for the same reference or two nulls, false
			// when only one is null, and otherwise calls the override.
			return Equals(a, b);
		}

		public static bool operator !=(ComponentUniquenessAttribute a, ComponentUniquenessAttribute b)
		{
			return !Equals(a, b);
		}
	}
}
