/*
 * Base attribute for a condition on another object's property, which is reached by following a
 * dot-separated path of public or non-public instance properties and then compared with Value.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Jalmenex.ExternalInterfaces
{
	public abstract class DependentAttribute : Attribute
	{
		public bool IsNegative { get; set; }

		public Type[] ExclusiveType { get; set; } = Type.EmptyTypes;

		public Type[] ExcludeTypes { get; set; } = Type.EmptyTypes;

		public object Value { get; set; }

		public string NameProperty { get; set; }

		public bool IsEquals(object parent)
		{
			// Example: "Settings.Mode" reads parent.Settings and then that object's Mode.
			string[] properties = NameProperty.Split('.');
			object parentPropertyValue = null;

			foreach (string prop in properties)
			{
				PropertyInfo prInfo = parent.GetType().GetProperty(prop, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (prInfo == null)
				{
					return false;
				}
				parentPropertyValue = prInfo.GetValue(parent, null);
				if (parentPropertyValue == null)
				{
					// A null value part way along ends the walk, and null is then compared with
					// Value.
					break;
				}
				parent = parentPropertyValue;
				if (ExcludeTypes.Contains(parentPropertyValue.GetType()))
				{
					return false;
				}
			}

			// A primitive Value never matches a missing value, even when IsNegative is set.
			if (Value != null && Value.GetType().IsPrimitive && parentPropertyValue == null)
			{
				return false;
			}

			// IsNegative inverts the result, so the condition holds when the values differ.
			return object.Equals(parentPropertyValue, Value) == !IsNegative;
		}
	}
}
